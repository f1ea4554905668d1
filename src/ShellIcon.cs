/*
 * Asks the Windows shell for the small icon it shows for a path and returns it as a managed Icon,
 * or null when the shell supplies no icon handle.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace TALVITOR.LuceneDesktop.Client
{
    class ShellIcon
    {
        public const uint SHGFI_ICON = 0x100;     // get icon
        public const uint SHGFI_LARGEICON = 0x0;    // get large icon
        public const uint SHGFI_SMALLICON = 0x1;    // get small icon

        [DllImport("shell32.dll")]
        public static extern IntPtr SHGetFileInfo(string pszPath,
                                        uint dwFileAttributes,
                                        ref SHFILEINFO psfi,
                                        uint cbSizeFileInfo,
                                        uint uFlags);

        [DllImport("user32.dll")]
        static extern bool DestroyIcon(IntPtr hIcon);

        public static Icon GetIcon(string path)
        {
            SHFILEINFO shinfo = new SHFILEINFO();

            // The combined flags are 0x101: request an icon, in the small size.
            uint flags = SHGFI_ICON | SHGFI_SMALLICON;
            uint attr = 0x0;
            uint size = (uint)Marshal.SizeOf(shinfo);

            // Success is judged by the hIcon field rather than the return value; the zero
            // attributes are ignored because no flag tells the shell to use them.
            SHGetFileInfo(path, attr, ref shinfo, size, flags);

            if (shinfo.hIcon != IntPtr.Zero)
            {
                // The Icon from the handle does not own it: a copy is returned and the shell's
                // handle destroyed.
                Icon icon = (Icon)Icon.FromHandle(shinfo.hIcon).Clone();
                DestroyIcon(shinfo.hIcon);
                return icon;
            }
            return null;
        }
    }


}
