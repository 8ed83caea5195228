using System;
using System.Runtime.InteropServices;

namespace GALVENO.PrestressUI
{
	/// <summary>
	/// Sequential Unicode layout, so the field order and string marshalling match a native
	/// structure. cbSize is expected to hold the structure's size.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
	internal struct EditorHelper
	{
		public int cbSize;

		public IntPtr hwndParent;

		public string pszMessageText;

		public string pszCaptionText;

		public IntPtr hbmBanner;
	}
}
