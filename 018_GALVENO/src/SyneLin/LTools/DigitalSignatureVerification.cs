/*
 * Checks the embedded signature of a file by calling WinVerifyTrust from wintrust.dll with the
 * generic verify action. The file name is wrapped in the file-info and trust-data objects the call
 * expects, and both are disposed once the call returns or throws. The class has only static
 * members and a private constructor, so it is never instantiated.
 */
using System;
using System.Runtime.InteropServices;

namespace SyneLin.LTools
{
    internal sealed class DigitalSignatureVerification
    {
        private const string WINTRUST_ACTION_GENERIC_VERIFY_V2 = "{00AAC56B-CD44-11d0-8CC2-00C04FC295EE}";

        private static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);

        [DllImport("wintrust.dll", CharSet = CharSet.Unicode, SetLastError = false, ExactSpelling = true)]
        [return: MarshalAs(UnmanagedType.U4)]
        private static extern WinVerifyTrustResult WinVerifyTrust(
            [In] IntPtr hwnd,
            [In, MarshalAs(UnmanagedType.LPStruct)] Guid pgActionID,
            [In] DigitalSignatureVerificationData pWVTData);

        internal static WinVerifyTrustResult VerifyEmbeddedSignature(string fileName)
        {
            DigitalSignatureVerificationFileInfo fileInfo = null;
            DigitalSignatureVerificationData wintrustdata = null;
            try
            {
                fileInfo = new DigitalSignatureVerificationFileInfo(fileName);
                wintrustdata = new DigitalSignatureVerificationData(fileInfo);
                var guid = new Guid(WINTRUST_ACTION_GENERIC_VERIFY_V2);
                // The -1 window handle tells WinVerifyTrust that no interactive user is present,
                // so it shows no UI. The result is returned unchanged; 0 means the signature
                // verified.
                return WinVerifyTrust(INVALID_HANDLE_VALUE, guid, wintrustdata);
            }
            finally
            {
                // Runs even when a constructor or WinVerifyTrust throws. The null checks cover a
                // throw that happened before that object was created.
                if (fileInfo != null)
                {
                    fileInfo.Dispose();
                    fileInfo = null;
                }
                if (wintrustdata != null)
                {
                    wintrustdata.Dispose();
                    wintrustdata = null;
                }
            }
        }

        private DigitalSignatureVerification() { }
    }
}
