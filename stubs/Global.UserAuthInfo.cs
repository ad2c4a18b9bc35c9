// Stand-in for Global.UserAuthInfo, the desktop program's sign-in store, which is not in the sources.
// It reads the current user's registry values where a registry exists (key Software\CyneRex, an
// assumed place). Where none exists, it answers, under any name asked for, the user that the host
// signed in through SignIn (standing in for the desktop program's sign-in), and false until then.
using System;
using Microsoft.Win32;

namespace Global
{
    internal static class UserAuthInfo
    {
        private static string _signedInUserId;

        internal static void SignIn(string userId) => _signedInUserId = userId;

        internal static bool GetAuthInfoFromRegistry(string name, out string userId, out string email)
        {
            userId = email = null;
            if (!OperatingSystem.IsWindows())
            {
                userId = _signedInUserId;
                return userId != null;
            }
            using var key = Registry.CurrentUser.OpenSubKey(@"Software\CyneRex");
            userId = key?.GetValue(name) as string;
            email = key?.GetValue("Email") as string;
            return userId != null;
        }
    }
}
