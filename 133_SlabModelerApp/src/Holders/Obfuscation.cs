/*
 * Converts strings to and from a hex form in which each byte is XORed with a one-byte key that
 * advances per byte. EncryptToText produces the hex text, and Decrypt parses it with HexToBytes
 * and runs the same XOR loop in DecryptFromProvider. A round trip needs the same start key and t
 * on both sides.
 */
using System;
using System.Linq;
using System.Text;

namespace Holders
{
    internal class AssemblyInfoAttribute : System.Attribute
    {
        public AssemblyInfoAttribute(string str) { }
    }
}

namespace Holders
{
    internal class StringCipher
    {
        /// <summary>
        /// XOR encrypt the string using a simple caesar count
        /// </summary>
        internal string DecryptFromProvider(Func<byte[]> encrypted, byte caesarCount, char t = '\0')
        {
            var encoder = System.Text.Encoding.UTF8;
            // Character code 56 selects UTF-16 (Encoding.Unicode); any other t, including the
            // default '\0', keeps UTF-8, so both sides must agree on t.
            if (t == (char)56) 
                encoder = System.Text.Encoding.Unicode;

            var encrypted2 = encrypted();

            byte[] decrypted = new byte[encrypted2.Length];
            for (int i = 0; i < encrypted2.Length; i++)
            {
                decrypted[i] = (byte)(encrypted2[i] ^ caesarCount);
                // The key rises by one per byte and wraps to 0 after 254 or 255, so a start of 253
                // gives keys 253, 254, 0, 1; XOR with the same sequence restores the bytes.
                if (caesarCount > 253)
                    caesarCount = 0;
                else
                    caesarCount++;
            }
            return encoder.GetString(decrypted);
        }

        internal string EncryptToText(string encrypted2, byte caesarCount, char t = '\0')
        {
            var encoder = System.Text.Encoding.UTF8;
            if (t == (char)56)
                encoder = System.Text.Encoding.Unicode;

            var decrypted4 = (encoder.GetBytes(encrypted2));

            byte[] decrypted = new byte[decrypted4.Length];
            for (int i = 0; i < decrypted4.Length; i++)
            {
                decrypted[i] = (byte)(decrypted4[i] ^ caesarCount);
                if (caesarCount > 253)
                    caesarCount = 0;
                else
                    caesarCount++;
            }
            // BitConverter.ToString yields uppercase hex pairs joined by hyphens, and string-table
            // entry 748 is removed from that text before it is returned.
            return BitConverter.ToString(decrypted).Replace(StringTable.GetString(748), "");
        }

        internal string Decrypt(string inp, byte caesarCount, char t = '\0')
        {
            return DecryptFromProvider((() =>
            {
                return HexToBytes(inp);
            }), caesarCount, t);
        }

        internal static byte[] HexToBytes(string input)
        {
            // Reads two hex digits at each even offset, so "0AFF" gives {0x0A, 0xFF}; odd-length
            // input makes the last Substring throw, and a non-hex pair makes Convert.ToByte throw
            // FormatException.
            return Enumerable.Range(0, input.Length)
                .Where(x => x % 2 == 0)
                .Select(x => Convert.ToByte(input.Substring(x, 2), 16))
                .ToArray();
        }

        internal static string ComputeKeyedHash(string input)
        {
            var data = Encoding.UTF8.GetBytes(input);
            var converted = Encoding.Convert(Encoding.UTF8, Encoding.Unicode, data);
            return Encoding.Unicode.GetString(converted);
        }
    }

}
