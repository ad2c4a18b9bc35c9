using System;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using OpenMetrics.Metrics;

namespace CyneRex.OpenMetrics.Amplitude
{
    /// <summary>
    /// Read once, from the process, the entry assembly and the culture; the user id as
    /// MetricsStaticInfo reads it.
    /// </summary>
    internal sealed class AmplitudeStaticInfo : IAmplitudeStaticInfo
    {
        /// <summary>
        /// This falls back to this library's assembly when the process has no entry assembly.
        /// </summary>
        private static readonly AssemblyName Entry = (Assembly.GetEntryAssembly() ?? typeof(AmplitudeStaticInfo).Assembly).GetName();

        public string UserId { get; } = new MetricsStaticInfo().UserId;
        public string ProductId { get; } = Entry.Name;
        public string ProductName { get; } = Process.GetCurrentProcess().ProcessName;
        public string ProductLocale { get; } = CultureInfo.CurrentUICulture.Name;
        /// <summary>
        /// Null when the entry assembly carries no version.
        /// </summary>
        public string AppVersion { get; } = Entry.Version?.ToString();
        public string Platform { get; } = RuntimeInformation.RuntimeIdentifier;
        /// <summary>
        /// This is the PlatformID enum name, not a product name of the OS.
        /// </summary>
        public string OsName { get; } = Environment.OSVersion.Platform.ToString();
        public string OsVersion { get; } = Environment.OSVersion.Version.ToString();
        public string Language { get; } = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
    }
}
