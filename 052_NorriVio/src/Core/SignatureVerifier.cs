/*
 * Checks a file's signature by wrapping its path in WinTrust holders, getting an action GUID and
 * passing both to the Windows WinVerifyTrust call. The call's status code is returned as is, and
 * both holders are disposed afterwards whether the call succeeds or throws.
 */
using System;
using System.Runtime.InteropServices;
using StatusCode = Singletons.StatusCode;
using WinTrustData = App.Holders.WinTrustData;
using WinTrustFileInfo = App.Holders.WinTrustFileInfo;
namespace Core
{
    internal sealed class SignatureVerifier
    {
        const string WintrustActionGenericVerifyV2 = "{00AAC56B-CD44-11d0-8CC2-00C04FC295EE}";
        [DllImport("wintrust.dll", EntryPoint = "WinVerifyTrust", ExactSpelling = true, CharSet = CharSet.Unicode)]
        static extern StatusCode WinVerifyTrust([In] IntPtr windowHandle, [In, MarshalAs(UnmanagedType.LPStruct)] Guid actionId, [In] WinTrustData trustData);
        /// <summary>
        /// The private constructor means the class is used only through its static method.
        /// </summary>
        SignatureVerifier()
        {
        }
        /// <summary>
        /// A window handle of -1 tells WinVerifyTrust that there is no interactive user, so it
        /// shows no prompts.
        /// </summary>
        static readonly IntPtr NoWindowHandle = new IntPtr(-1);
        internal static StatusCode VerifyFileSignature(string filePath)
        {
            WinTrustFileInfo fileInfo = null;
            WinTrustData trustData = null;
            Guid actionId = default(Guid);
            try
            {
                fileInfo = new WinTrustFileInfo(filePath);
                trustData = new WinTrustData(fileInfo);
                Holder073.SetGuid(ref actionId, UnionChoiceFlags.GetString(15));
                return WinVerifyTrust(NoWindowHandle, actionId, trustData);
            }
            finally
            {
                // The null checks cover a throw partway through the try block, after which only
                // the first holder, or neither, exists.
                if (fileInfo != null)
                {
                    fileInfo.Dispose();
                    fileInfo = null;
                }
                if (trustData != null)
                {
                    trustData.Dispose();
                    trustData = null;
                }
            }
        }
    }
}
