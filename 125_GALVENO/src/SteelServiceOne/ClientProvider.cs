/*
 * Turns stored bytes or strings into text by XORing each byte with a key that starts at the given
 * seed and rises by one per byte. Both EncryptData overloads share that loop but differ in where
 * the bytes come from and how the result becomes a string. RegisterClient feeds a hex string
 * through HexToBytes into the byte overload. A version of '8' swaps the default encoding for the
 * one ControlEditor supplies.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GALVENO.SteelServiceOne
{
    class ClientProvider
    {
        public ClientProvider()
        {
        }
        internal string EncryptData(Func<byte[]> callback, byte seed, char version = '\0')
        {
            var encoding = AddinResolver.PublishDrive();
            if (version == '8')
            {
                encoding = ControlEditor.PublishDrive();
            }
            byte[] arrBytes = ProcessLoader.PublishDrive(callback);
            byte[] encrArr = new byte[arrBytes.Length];
            for (int i = 0; i < arrBytes.Length; i++)
            {
                encrArr[i] = (byte)(arrBytes[i] ^ seed);
                // Seeds 254 and 255 both wrap to 0, so 255 can only be the first key. From seed 8
                // the bytes 0x10 0x10 become 0x18 0x19. XOR undoes itself, so running the output
                // back through the same seed restores the input.
                if (seed > 253)
                {
                    seed = 0;
                }
                else
                {
                    seed += 1;
                }
            }

            return MemoryDictionary.PublishDrive(encoding, encrArr);
        }

        internal string EncryptData(string str, byte seed, char version = '\0')
        {
            var encoding = AddinResolver.PublishDrive();
            if (version == '8')
            {
                encoding = ControlEditor.PublishDrive();
            }
            byte[] arrBytes = ComponentTable.PublishDrive(encoding, str);
            byte[] encrArr = new byte[arrBytes.Length];
            for (int i = 0; i < arrBytes.Length; i++)
            {
                encrArr[i] = (byte)(arrBytes[i] ^ seed);
                if (seed > 253)
                {
                    seed = 0;
                }
                else
                {
                    seed += 1;
                }
            }

            // Unlike the byte overload, the XORed bytes go through two further helpers before the
            // string is returned.
            return StoreToken.PublishDrive(BookmarkToken.PublishDrive(encrArr), AssistantDesigner.PublishDrive(92), "");
        }

        internal string RegisterClient(string str, byte seed, char version = '\0')
        {
            return EncryptData(() => HexToBytes(str), seed, version);
        }

        internal static byte[] HexToBytes(string str)
        {
            var hex = str;
            IEnumerable<int> result = ComponentQueue.PublishDrive(0, SymbolStream.PublishDrive(hex));

            Func<int, byte> calc = (int r) => ResourceStream.PublishDrive(ToolbarQueue.PublishDrive(hex, r, 2), 16);
            // Odd indices are dropped, so each byte comes from the two characters starting at an
            // even index, read in base 16.
            return result.Where(i => i % 2 == 0).Select(calc).ToArray();
        }

        internal static string ConvertEncoding(string str)
        {
            byte[] strByte = ComponentTable.PublishDrive(AddinResolver.PublishDrive(), str);
            byte[] encoded = StubLayout.PublishDrive(AddinResolver.PublishDrive(), ControlEditor.PublishDrive(), strByte);

            return MemoryDictionary.PublishDrive(ControlEditor.PublishDrive(), encoded);
        }
    }
}
