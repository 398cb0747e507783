using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;

namespace SelriVel.UI.MailPreview
{
    /// <summary>
    /// What SHGetFileInfo is asked for.
    /// </summary>
    [Flags]
    public enum SHGFI : uint
    {
        Icon = 0x100,
        SmallIcon = 0x1
    }

    /// <summary>
    /// The shell's file information: the icon shown for a file.
    /// </summary>
    public static class Helper
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Auto, EntryPoint = "SHGetFileInfo")]
        private static extern IntPtr ShellGetFileInfo(string pszPath, uint dwFileAttributes, out SHFILEINFO psfi, uint cbFileInfo, SHGFI uFlags);

        //icons handed out where there is no shell (kept, so that their handles stay valid)
        private static readonly Dictionary<string, Icon> s_Icons = new Dictionary<string, Icon>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Fills psfi.hIcon with the icon of the file at pszPath: the shell's on Windows, the file's associated icon elsewhere.
        /// </summary>
        public static IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, out SHFILEINFO psfi, uint cbFileInfo, SHGFI uFlags)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                return ShellGetFileInfo(pszPath, dwFileAttributes, out psfi, cbFileInfo, uFlags);
            psfi = new SHFILEINFO();
            lock (s_Icons)
            {
                Icon l_Icon;
                if (!s_Icons.TryGetValue(pszPath, out l_Icon))
                    s_Icons[pszPath] = l_Icon = Icon.ExtractAssociatedIcon(pszPath);
                psfi.hIcon = l_Icon.Handle;
            }
            return psfi.hIcon;
        }
    }
}
