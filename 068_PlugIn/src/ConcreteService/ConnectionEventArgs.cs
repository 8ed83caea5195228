/*
 * Converts between bytes and strings with a single-byte XOR whose key advances by one for each
 * byte. Decrypt takes bytes from a delegate, or from a hex string through CopyPackage, XORs them
 * and decodes the result. It uses Encoding.Default, or UTF-8 when the last argument is '8'.
 * Encrypt applies the same key sequence to encoded text and returns Base64.
 */
using System;
using System.Linq;
using System.Text;

namespace PlugIn.ConcreteService
{
    internal class ConnectionEventArgs
    {
        internal string Decrypt(Func<byte[]> childPropStore, byte nextData, char urlEnabled = '\0')
        {
            Encoding @default = Encoding.Default;
            // Any flag other than '8', including the default '\0', keeps Encoding.Default.
            if (urlEnabled == '8')
            {
                @default = Encoding.UTF8;
            }

            var arrByte = childPropStore.Invoke();
            var arrResult = new byte[arrByte.Length];
            for (int i = 0; i < arrByte.Length; i++)
            {
                arrResult[i] = (byte)(arrByte[i] ^ nextData);
                // The key counts up to 254 and then wraps to 0, so 255 is used only if it is
                // passed in as the start. For example, a start of 6 XORs successive bytes with 6,
                // 7, 8 and so on.
                if (nextData > 253)
                {
                    nextData = 0;
                }
                else
                {
                    nextData++;
                }
            }

            return @default.GetString(arrResult);
        }

        internal string Encrypt(string childPropStore, byte nextData, char urlEnabled = '\0')
        {
            Encoding @default = Encoding.Default;
            if (urlEnabled == '8')
            {
                @default = Encoding.UTF8;
            }

            var arrByte = @default.GetBytes(childPropStore);
            var arrResult = new byte[arrByte.Length];
            for (int i = 0; i < arrByte.Length; i++)
            {
                arrResult[i] = (byte)(arrByte[i] ^ nextData);
                if (nextData > 253)
                {
                    nextData = 0;
                }
                else
                {
                    nextData++;
                }
            }
            // Every occurrence of the string returned by DirectoryList.RegisterOptions(154) is
            // removed from the Base64 text.
            return Convert.ToBase64String(arrResult).Replace(DirectoryList.RegisterOptions(154), "");
        }

        /// <summary>
        /// The hex string is converted only when the main Decrypt invokes the delegate.
        /// </summary>
        internal string Decrypt(string childPropStore, byte nextData, char urlEnabled = '\0') =>
            Decrypt(() => CopyPackage(childPropStore), nextData, urlEnabled);

        internal static byte[] CopyPackage(string childPropStore)
        {
            // Reads the string as hex digit pairs, so "0A1F" gives the bytes 10 and 31. An odd
            // length makes the last Substring call throw.
            return Enumerable.Range(0, childPropStore.Length).Where(x => x % 2 == 0).Select(x => Convert.ToByte(childPropStore.Substring(x, 2), 16)).ToArray();
        }

        internal static string ResolveLine(string childPropStore)
        {
            // The text is encoded with Encoding.Default, transcoded to UTF-8 and decoded again.
            // Any characters the default encoding cannot represent are replaced during GetBytes.
            byte[] arrStrResult = Encoding.Default.GetBytes(childPropStore);
            byte[] arrByteResult = Encoding.Convert(Encoding.Default, Encoding.UTF8, arrStrResult);
            return Encoding.UTF8.GetString(arrByteResult);
        }
    }
}
