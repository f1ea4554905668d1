/*
 * Holds shell file information with an icon handle, attributes and fixed-length display and type
 * names for interop.
 */
using System;
using System.Runtime.InteropServices;

namespace TALVITOR.LuceneDesktop.Client
{
	public struct SHFILEINFO
	{
		public IntPtr hIcon;
		public int iIcon;
		public uint dwAttributes;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
		public string szDisplayName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
		public string szTypeName;
	};
}
