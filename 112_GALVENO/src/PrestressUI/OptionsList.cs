/*
 * Bundles a parent window, message, caption and banner bitmap handle for passing to native code.
 */
namespace GALVENO.PrestressUI
{
	#region Using Directives

	using System;
	using System.Runtime.InteropServices;

	#endregion Using Directives

	/// <summary>
	/// Sequential layout keeps declared field order; Unicode marshals strings as UTF-16.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	internal struct OptionsList
	{
		public int cbSize;
		public IntPtr hwndParent;
		public string pszMessageText;
		public string pszCaptionText;
		public IntPtr hbmBanner;
	}
}
