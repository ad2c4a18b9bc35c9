using System.Collections;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace pLdwZPwK1eRUE1aNPf
{
  internal sealed partial class LicenseCore
  {
    internal partial class CipherState
    {
      /// <summary>
      /// The host key once built; empty until BuildHostKey runs.
      /// </summary>
      internal static string CachedValue;
      /// <summary>
      /// These static flags are shared by every caller in the process.
      /// </summary>
      internal static bool Initialized;
      internal static bool WasStarted;
      internal static bool Completed;
      internal static bool IsPending;
      internal static string DriveSerialSuffix;
      internal static string ExpectedSuffix;
      internal static ArrayList AllowedSegments;
      internal static ArrayList KnownSegments;
      private static bool attemptedInit;

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static void PrepareState() { Bootstrap2.ProgramBootstrap.Initialize(); }

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static void RunInitialization() { AppInitializer.Startup.Run(); }

      /// <summary>
      /// The colour as six hexadecimal digits, red first.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal static string ColorToHex(Color color) { return color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2"); }
    }
  }
}
