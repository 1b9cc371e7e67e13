/*
 * Reports which Windows release is running by matching the NT platform's major and minor version
 * numbers. Each public check passes one pair to a shared helper.
 */
using System;

namespace windefmonitor
{
    public static class WinOperatingSystem
    {
        public static bool IsWindowsXP()
        {
            return IsWindowsNT(5, 1);
        }

        public static bool IsWindowsXP64()
        {
            return IsWindowsNT(5, 2);
        }

        public static bool IsWindowsVista()
        {
            return IsWindowsNT(6, 0);
        }

        public static bool IsWindowsVistaSP2()
        {
            // Vista SP2 also needs this exact service pack text, so any other text gives false.
            return IsWindowsNT(6, 0) && Environment.OSVersion.ServicePack == "Service Pack 2";
        }

        public static bool IsWindows7()
        {
            return IsWindowsNT(6, 1);
        }

        private static bool IsWindowsNT(int major, int minor)
        {
            OperatingSystem os = Environment.OSVersion;
            return os.Platform == PlatformID.Win32NT && os.Version.Major == major && os.Version.Minor == minor;
        }
    }
}
