/*
 * Applies a rolling single-byte XOR to text and converts it to and from hex. Encrypt encodes the
 * string as UTF-16, or as UTF-8 when param is '8', XORs each byte with a key that grows by one per
 * byte, and returns uppercase hex without dashes. The Decrypt overloads reverse this, starting
 * either from such a hex string or from a delegate that supplies the raw bytes. A round trip works
 * only when both sides use the same start key and the same param.
 */
using System;
using System.Linq;

namespace SyneLin.LTools
{
    class StringEncoder
    {
        internal string Decrypt(Func<byte[]> input, byte key, char param = (char)0)
        {
            System.Text.Encoding enc = System.Text.Encoding.Unicode;
            if (param == '8')
                enc = System.Text.Encoding.UTF8;

            var arr = input();
            var decrArr = new byte[arr.Length];
            for (int i = 0; i < arr.Length; i++)
            {
                decrArr[i] = (byte)(arr[i] ^ key);
                // The key steps once per byte and resets to 0 after 0xFE, or after a starting
                // 0xFF, so a start key of 0xFC yields 0xFC, 0xFD, 0xFE, 0x00.
                if (key > 0xFD)
                    key = 0;
                else
                    key++;
            }

            return enc.GetString(decrArr);
        }

        internal string Encrypt(string input, byte key, char param = (char)0)
        {
            System.Text.Encoding enc = System.Text.Encoding.Unicode;
            if (param == '8')
                enc = System.Text.Encoding.UTF8;

            var arr = enc.GetBytes(input);
            var encrArr = new byte[arr.Length];
            for (int i = 0; i < arr.Length; i++)
            {
                encrArr[i] = (byte)(arr[i] ^ key);
                if (key > 0xFD)
                    key = 0;
                else
                    key++;
            }

            // BitConverter gives pairs such as "0A-FF", and removing the dashes leaves the form
            // that StringToByteArray expects.
            return BitConverter.ToString(encrArr).Replace("-", "");
        }

        internal string Decrypt(string input, byte key, char param = (char)0)
        {
            return Decrypt(new Func<byte[]>(() => StringToByteArray(input)), key, param);
        }

        /// <summary>
        /// Reads two hex digits at every even index. An odd-length string throws on the final
        /// Substring, and non-hex characters throw FormatException.
        /// </summary>
        internal static byte[] StringToByteArray(string hex)
        {
            return Enumerable.Range(0, hex.Length)
                             .Where(x => x % 2 == 0)
                             .Select(x => Convert.ToByte(hex.Substring(x, 2), 16))
                             .ToArray();
        }

        /// <summary>
        /// Encodes to UTF-16, converts those bytes to UTF-8 and decodes them again, so the result
        /// holds the same characters as the input.
        /// </summary>
        internal static string UnicodeToUTF8(string str)
        {
            byte[] unicodeBytes = System.Text.Encoding.Unicode.GetBytes(str);
            byte[] utecString = System.Text.Encoding.Convert(System.Text.Encoding.Unicode, System.Text.Encoding.UTF8, unicodeBytes);

            return System.Text.Encoding.UTF8.GetString(utecString);
        }
    }
}
