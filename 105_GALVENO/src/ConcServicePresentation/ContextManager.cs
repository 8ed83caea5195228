using System;
using System.Runtime.InteropServices;

namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Sequential Unicode layout, so the field order is the marshalled order and reordering changes
	/// it.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	internal struct ContextManager
	{
		public int cbSize;

		public IntPtr hwndParent;

		public string pszMessageText;

		public string pszCaptionText;

		public IntPtr hbmBanner;
	}
}
