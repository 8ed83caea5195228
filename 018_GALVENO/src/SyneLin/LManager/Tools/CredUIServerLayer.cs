/*
 * Declares the managed layout of the Windows CredUI CREDUI_INFO structure and the flag values for
 * the Windows credential prompt.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace SyneLin.LManager.Tools
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct CREDUI_INFO
    {
        /// <summary>
        /// cbSize must hold the structure's byte size, usually from Marshal.SizeOf, because the
        /// native API reads it first.
        /// </summary>
        public int cbSize;
        public IntPtr hwndParent;
        public string pszMessageText;
        public string pszCaptionText;
        public IntPtr hbmBanner;
    }

    /// <summary>
    /// The values combine by bitwise OR.
    /// </summary>
    [Flags]
    enum PromptForWindowsCredentialsFlags
    {
        CREDUIWIN_GENERIC = 0x1,
        CREDUIWIN_CHECKBOX = 0x2,
        CREDUIWIN_AUTHPACKAGE_ONLY = 0x10,
        CREDUIWIN_IN_CRED_ONLY = 0x20,
        CREDUIWIN_ENUMERATE_ADMINS = 0x100,
        CREDUIWIN_ENUMERATE_CURRENT_USER = 0x200,
        CREDUIWIN_SECURE_PROMPT = 0x1000,
        CREDUIWIN_PACK_32_WOW = 0x10000000
    }
}
