using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace SyneLin.WsBaseCore
{
    /// <summary>
    /// Asks WinVerifyTrust to check a file's signature with the generic verify v2 action. The
    /// native result is handed to the caller unchanged.
    /// </summary>
    sealed class TrustVerifier
    {
        private const string GenericVerifyV2 = "{00AAC56B-CD44-11d0-8CC2-00C04FC295EE}";

        [DllImport("wintrust.dll", EntryPoint = "WinVerifyTrust", ExactSpelling = true, CharSet = CharSet.Unicode), DebuggerNonUserCode, DebuggerStepThrough]
        static private extern RegistrySite WinVerifyTrust([In] IntPtr window, [In, MarshalAs(UnmanagedType.LPStruct)] Guid actionId, [In] SelectionType trustData);

        [DebuggerNonUserCode, DebuggerStepThrough]
        private TrustVerifier()
        {
        }

        /// <summary>
        /// Passing INVALID_HANDLE_VALUE as the window tells WinVerifyTrust not to interact with the
        /// user.
        /// </summary>
        private static readonly IntPtr invalidWindow = new IntPtr(-1);

        [DebuggerStepThrough, DebuggerNonUserCode]
        static internal RegistrySite VerifyFile(String fileName)
        {
            DialogFactory fileInfo = null;
            SelectionType trustData = null;
            try
            {
                fileInfo = new DialogFactory(fileName);
                trustData = new SelectionType(fileInfo);
                Guid action = new Guid(GenericVerifyV2);

                return WinVerifyTrust(invalidWindow, action, trustData);
            }
            finally
            {
                // The native wrappers are released in finally, so they are freed even when the
                // call throws. Each is released only if its constructor completed.
                if (fileInfo != null)
                {
                    NetworkLayout.FormatAssistant(fileInfo);
                    fileInfo = null;
                }
                if (trustData != null)
                {
                    ProjectDictionary.FormatAssistant(trustData);
                    trustData = null;
                }
            }

        }
    }

    /// <summary>
    /// Uses DPAPI with CurrentUser scope, so only the same Windows user can reverse the protected
    /// text. A null entropy means no extra entropy is mixed in.
    /// </summary>
    class DataProtector
    {
        #region protection of string in mem
        static private byte[] entropy = null;

        /// <summary>
        /// Encrypts the string for the current user.
        /// </summary>
        /// <param name="value">string to protect</param>
        /// <returns>encrypted string </returns>
        [DebuggerStepThrough, DebuggerNonUserCode]
        static internal string Protect(string value)
        {
            // Null passes through as null instead of being protected.
            if (value == null)
                return null;

            System.Text.Encoding e = ControlDesigner.FormatAssistant();
            return PathService.FormatAssistant(TextFileToken.FormatAssistant(NodeSettings.FormatAssistant(e, value), DataProtector.entropy, DataProtectionScope.CurrentUser));
        }

        /// <summary>
        /// Decrypts a string protected for the current user.
        /// </summary>
        /// <param name="value">protected string</param>
        /// <returns>decrypted string or empty string on failure</returns>
        [DebuggerStepThrough, DebuggerNonUserCode]
        static internal string Unprotect(string value)
        {
            // Both an empty input and any decryption failure return string.Empty, so callers
            // cannot tell a failed unprotect from an empty value.
            if (DeploymentManager.FormatAssistant(value))
                return string.Empty;
            try
            {
                byte[] data = PcitureDictionary.FormatAssistant(StreamHelper.FormatAssistant(value), DataProtector.entropy, DataProtectionScope.CurrentUser);
                return NodeInvoker.FormatAssistant(ControlDesigner.FormatAssistant(), data);
            }
            catch
            {
                return string.Empty;
            }
        }
        #endregion
    }

    /// <summary>
    /// XORs each byte with a key that grows by one per byte and wraps after 0xFE back to 0.
    /// Starting at 0xFD, the keys run FD, FE, 00, 01. Because XOR is symmetric, applying the same
    /// start key to the bytes again restores them.
    /// </summary>
    class StringScrambler
    {
        #region protect a byte array implementation
        /// <summary>
        /// Xors the byte buffer with a rolling key and converts it to a string
        /// </summary>
        /// <param name="source">provider of the data to encode</param>
        /// <param name="key">starting key</param>
        /// <param name="encodingType">'8' selects the alternative encoding</param>
        /// <returns>Encoded string </returns>
        [DebuggerStepThrough, DebuggerNonUserCode]
        internal string Transform(Func<byte[]> source, byte key, char encodingType = '\0')
        {
            System.Text.Encoding encoding = ControlDesigner.FormatAssistant();
            // Only '8' switches to the alternative encoding. Any other character keeps the default
            // one.
            if (encodingType == '8')
            {
                encoding = PackageAttribute.FormatAssistant();
            }
            byte[] src = ConnectionDictionary.FormatAssistant(source);
            byte[] dst = new byte[src.Length];
            for (int i = 0; i < src.Length; i++)
            {
                dst[i] = (byte) (src[i] ^ key);
                // 0xFE is the last value reached by counting up. Only a start key of 0xFF is ever
                // used as 0xFF, and then only for the first byte.
                if (key > 0xFD)
                {
                    key = 0;
                }
                else
                {
                    key++;
                }
			} 
            return NodeInvoker.FormatAssistant(encoding, dst); 
        }

        /// <summary>
        /// Xors the string bytes with a rolling key and returns the result as text
        /// </summary>
        /// <param name="source">string to protect</param>
        /// <param name="key">starting key</param>
        /// <param name="encodingType">'8' selects the alternative encoding</param>
        /// <returns>encoded string </returns>
        [DebuggerNonUserCode, DebuggerStepThrough]
        internal string Transform(string source,  byte key, char encodingType = '\0')
        {
            System.Text.Encoding encoding = ControlDesigner.FormatAssistant();
            if (encodingType == '8')
            {
                encoding = PackageAttribute.FormatAssistant();
            }
            byte[] src = NodeSettings.FormatAssistant(encoding, source);
            byte[] dst = new byte[src.Length];
            for (int i = 0; i < src.Length; i++)
            {
                dst[i] = (byte)(src[i] ^ key);
                if (key > 0xFD)
                {
                    key = 0;
                }
                else
                {
                    key++;
                }
            }
            return WindowCollection.FormatAssistant(NodeSet.FormatAssistant(dst), ToolboxHelper.FormatAssistant(92), "");
        }
        /// <summary>
        /// Decodes a hexadecimal string with the rolling key given as 2nd parameter
        /// </summary>
        /// <param name="hex">hexadecimal string</param>
        /// <returns>decoded string </returns>
        [DebuggerStepThrough, DebuggerNonUserCode]
        internal string TransformHex(string hex, byte key, char encodingType = '\0')
        {
            return this.Transform(() => StringScrambler.HexToBytes(hex), key, encodingType);
        }

        /// <summary>
        /// Converts a string of hexadecimal values ([0..9A..F]) to a byte array.
        /// </summary>
        /// <param name="hex">hexadecimal string</param>
        /// <returns>byte array </returns>
        [DebuggerNonUserCode, DebuggerStepThrough]
        static internal byte[] HexToBytes(string hex)
        {
            // Takes every even index and parses two characters at a time as base 16, so "0AFF"
            // gives 0x0A, 0xFF.
            return EditorLayout.FormatAssistant(0, QueueInvoker.FormatAssistant(hex)).Where<int>(i => i % 2 == 0).Select<int, byte>(i => ResourceScope.FormatAssistant(FormService.FormatAssistant(hex, i, 2), 16)).ToArray<byte>();
        }

        [DebuggerNonUserCode, DebuggerStepThrough]
        static internal string pw(string value)
        {
            byte[] data = NodeSettings.FormatAssistant(ControlDesigner.FormatAssistant(), value);
            data = EditorToken.FormatAssistant(ControlDesigner.FormatAssistant(), PackageAttribute.FormatAssistant(), data);
            return NodeInvoker.FormatAssistant(PackageAttribute.FormatAssistant(), data);
        }
        #endregion
    }
}
