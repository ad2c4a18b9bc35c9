using System.Diagnostics.Metrics;

namespace OpenMetrics.Meters
{
    internal static class DiagnosticsHardwareMetrics
    {
        /// <summary>
        /// One Meter for the whole process; AddMeter must use this exact name to export it.
        /// </summary>
        public static Meter Meter { get; } = new("OpenMetrics.Meters.DiagnosticsHardwareMetrics");
    }
}
