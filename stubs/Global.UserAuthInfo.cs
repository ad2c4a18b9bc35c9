// Stand-in for Global.UserAuthInfo, the desktop program's sign-in store, which is not in the sources.
// It reads the current user's registry values where a registry exists (key Software\CyneRex, an
// assumed place) and answers false where none does, so MetricsStaticInfo.UserId stays null there.
using System;
using Microsoft.Win32;

namespace Global
{
    internal static class UserAuthInfo
    {
        internal static bool GetAuthInfoFromRegistry(string name, out string userId, out string email)
        {
            userId = email = null;
            if (!OperatingSystem.IsWindows())
                return false;
            using var key = Registry.CurrentUser.OpenSubKey(@"Software\CyneRex");
            userId = key?.GetValue(name) as string;
            email = key?.GetValue("Email") as string;
            return userId != null;
        }
    }
}
