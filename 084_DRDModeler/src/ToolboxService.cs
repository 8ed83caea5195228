/*
 * Reads a resource stream that starts with a four-byte header, may DES-decrypt the rest and may
 * Deflate-decompress it, and returns the result as a byte array. The fourth header byte, inverted,
 * holds the flags: bit 2 selects decryption and bit 8 selects decompression. Decryption writes
 * into one shared static MemoryStream. Decompression reads from that buffer, or straight from the
 * input, into a second shared buffer. GetPublicKeyToken supplies a fallback IV taken from the
 * executing assembly's name.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Controls;

namespace DRDModeler
{
    internal class ToolboxService
    {
        /// <summary>
        /// Serializes calls that come through the Stream-only overload, because both buffers below
        /// are static and reused across calls.
        /// </summary>
        private static object obj = new object();
        /// <summary>
        /// Created on first need and emptied with Seek and SetLength before each use, so callers
        /// receive copies made by ToArray rather than the buffers themselves.
        /// </summary>
        private static System.IO.MemoryStream memoryStreamINT32 = null;
        private static System.IO.MemoryStream memoryStreamLARGE = null;
        /// <summary>
        /// While this stays at int.MaxValue, the decrypt buffer's first capacity is the input
        /// stream's length.
        /// </summary>
        private static int data = int.MaxValue;
        /// <summary>
        /// While this stays at Int32.MinValue, the decompress buffer's first capacity is twice its
        /// source stream's length.
        /// </summary>
        private static int data1 = Int32.MinValue;


        /// <summary>
        /// Returns the text of FullName before its first comma, or all of FullName when there is no
        /// comma.
        /// </summary>
        private static string GetAssemblyName(Assembly assembly)
        {
            string text = assembly.FullName;
            int num = text.IndexOf(',');
            if (num >= 0)
            {
                text = text.Substring(0, num);
            }
            return text;
        }

        private static byte[] GetPublicKeyToken(Assembly assembly)
        {
            try
            {
                string text = assembly.FullName;
                int num = text.IndexOf("PublicKeyToken=");
                if (num < 0)
                {
                    num = text.IndexOf("publickeytoken=");
                }
                if (num < 0)
                {
                    return null;
                }
                // Skips the 15 characters of "PublicKeyToken="; a following n or N means the token
                // reads "null", so there are no bytes to return.
                num += 15;
                if (text[num] == 'n' || text[num] == 'N')
                {
                    return null;
                }
                string value = text.Substring(num, 16);
                long value2 = long.Parse(value, System.Globalization.NumberStyles.HexNumber);
                byte[] array = BitConverter.GetBytes(value2);
                // The 16 hex digits parse as one long, and BitConverter emits it in machine byte
                // order; on a little-endian machine the reverse restores the digits' written
                // order. Any failure lands in the catch and yields null.
                Array.Reverse(array);
                return array;
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Holds the lock for the whole read, then hands the stream to the object overload.
        /// </summary>
        internal static byte[] ReadResource(System.IO.Stream stream)
        {
            lock (obj)
            {
                return ReadResource(97L, (object)stream);
            }
        }

        /// <summary>
        /// Tries the locked Stream overload first and, on any exception, retries through the object
        /// overload.
        /// </summary>
        internal static byte[] ReadResource(long key, System.IO.Stream input)
        {
            try
            {
                return ReadResource(input);
            }
            catch
            {
                return ReadResource(97L, (object)input);
            }
        }

        internal static byte[] ReadResource(long key, object input)
        {
            System.IO.Stream stream = input as System.IO.Stream;
            System.IO.Stream stream2 = stream;

            System.IO.MemoryStream memoryStream = null;
            // Reads and discards the first three header bytes.
            for (int i = 1; i < 4; i++)
            {
                byte headerByte = (byte)stream.ReadByte();
            }
            ushort num = (ushort)stream.ReadByte();
            // Inverting the byte turns cleared bits into set flags: a byte of 245 gives 65290
            // (0xFF0A), which has bits 2 and 8 set, so the data is decrypted and then
            // decompressed.
            num = (ushort)(65535 - num);
            if ((num & 2) != 0)
            {
                System.Security.Cryptography.DESCryptoServiceProvider dESCryptoServiceProvider = new System.Security.Cryptography.DESCryptoServiceProvider();
                byte[] array = new byte[8];
                // The next 8 bytes become the DES key, and the 8 after them the IV.
                int num2 = stream.Read(array, 0, 8);
                dESCryptoServiceProvider.Key = array;
                byte[] array2 = new byte[8];
                int num3 = stream.Read(array2, 0, 8);
                bool flag = true;
                byte[] array3 = array2;
                for (int j = 0; j < array3.Length; j++)
                {
                    byte b = array3[j];
                    if (b != 0)
                    {
                        flag = false;
                        break;
                    }
                }
                // An all-zero IV is replaced by the executing assembly's public key token.
                if (flag)
                {
                    array2 = GetPublicKeyToken(Assembly.GetExecutingAssembly());
                }
                dESCryptoServiceProvider.IV = array2;
                if (memoryStreamINT32 == null)
                {
                    if (data == 2147483647)
                    {
                        memoryStreamINT32 = new System.IO.MemoryStream((int)stream.Length);
                    }
                    else
                    {
                        memoryStreamINT32 = new System.IO.MemoryStream(data);
                    }
                }

                memoryStreamINT32.Seek(0L, System.IO.SeekOrigin.Begin);
                memoryStreamINT32.SetLength(0L);
                System.Security.Cryptography.ICryptoTransform cryptoTransform = dESCryptoServiceProvider.CreateDecryptor();
                int blockSize = cryptoTransform.InputBlockSize;
                int outputBlockSize = cryptoTransform.OutputBlockSize;
                byte[] array4 = new byte[outputBlockSize];
                byte[] array5 = new byte[blockSize];
                long num4 = stream.Position;
                // Whole blocks pass through TransformBlock while more than one block remains, so
                // TransformFinalBlock always gets the last 1 to 8 bytes and strips padding. With
                // position 20 and length 44, the loop handles bytes 20 to 35 and the final call
                // handles 36 to 43.
                while (num4 + blockSize < stream.Length)
                {
                    int num5 = stream.Read(array5, 0, blockSize);
                    int count = cryptoTransform.TransformBlock(array5, 0, blockSize, array4, 0);
                    memoryStreamINT32.Write(array4, 0, count);
                    num4 += blockSize;
                }
                int num6 = stream.Read(array5, 0, (int)(stream.Length - num4));
                byte[] array6 = cryptoTransform.TransformFinalBlock(array5, 0, (int)(stream.Length - num4));
                memoryStreamINT32.Write(array6, 0, array6.Length);
                stream2 = memoryStreamINT32;
                stream2.Seek(0L, System.IO.SeekOrigin.Begin);
                memoryStream = memoryStreamINT32;
            }
            // Without the decompress flag, the result is a copy of the decrypted buffer, or the
            // input's bytes from just after the header to its end when nothing was decrypted.
            if ((num & 8) == 0)
            {
                if (memoryStream != null)
                {
                    return memoryStream.ToArray();
                }
                byte[] array7 = new byte[stream.Length - stream.Position];
                int num7 = stream.Read(array7, 0, array7.Length);
                return array7;
            }
            else
            {
                if (memoryStreamLARGE == null)
                {
                    if (data1 == Int32.MinValue)
                    {
                        memoryStreamLARGE = new System.IO.MemoryStream((int)stream2.Length * 2);
                    }
                    else
                    {
                        memoryStreamLARGE = new System.IO.MemoryStream(data1);
                    }
                }
                memoryStreamLARGE.Seek(0L, System.IO.SeekOrigin.Begin);
                memoryStreamLARGE.SetLength(0L);
                // Decompresses from stream2, which is the decrypted buffer or the original input,
                // in 1000-byte chunks until Read returns 0.
                System.IO.Compression.DeflateStream deflateStream = new System.IO.Compression.DeflateStream(stream2, System.IO.Compression.CompressionMode.Decompress);
                int num8 = 1000;
                byte[] array8 = new byte[num8];
                int num9;
                do
                {
                    num9 = deflateStream.Read(array8, 0, num8);
                    if (num9 > 0)
                    {
                        memoryStreamLARGE.Write(array8, 0, num9);
                    }
                }
                while (num9 > 0);
                memoryStream = memoryStreamLARGE;
                if (memoryStream != null)
                {
                    return memoryStream.ToArray();
                }
                byte[] array9 = new byte[stream.Length - stream.Position];
                int num10 = stream.Read(array9, 0, array9.Length);
                return array9;
            }
        }
    }
}
