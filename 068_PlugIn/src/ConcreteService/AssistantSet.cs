using System;
using System.Runtime.InteropServices;

namespace PlugIn.ConcreteService
{
	/// <summary>
	/// Sequential Unicode layout, so field order and types must stay as they are for native
	/// marshalling.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	internal struct AssistantSet
	{
		/// <summary>
		/// Must be set to the marshalled size of the struct before use.
		/// </summary>
		public int cbSize;

		public IntPtr hwndParent;

		public string pszMessageText;

		public string pszCaptionText;

		public IntPtr hbmBanner;
	}
}
