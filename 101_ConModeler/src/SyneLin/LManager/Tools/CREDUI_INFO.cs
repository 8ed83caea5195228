/*
 * Sequential Unicode layout matching the Windows CREDUI_INFO structure. cbSize must hold the
 * marshaled size of the struct before it is passed to the credential UI.
 */
using System;
using System.Runtime.InteropServices;

namespace SyneLin.LManager.Tools
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct CREDUI_INFO
    {
        public int cbSize;
        public IntPtr hwndParent;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string pszMessageText;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string pszCaptionText;

        public IntPtr hbmBanner;
    }
}
