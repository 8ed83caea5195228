/*
 * Turns a resource stream into plain bytes, DES-decrypting and then inflating it as a flag byte in
 * its header requests. ShowDisk is the entry point: it tries DeployTemplate, which runs ShowVector
 * under a shared lock, and on any exception calls ShowVector again without the lock. ShowVector
 * writes through two static MemoryStreams, so overlapping callers depend on that lock.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Reflection;

namespace CssModeler {
    internal class LineList {
        private static readonly object syncRoot;

        private static readonly int decryptCapacity;

        private static readonly int inflateCapacity;

        private static readonly MemoryStream decryptBuffer;

        private static readonly MemoryStream inflateBuffer;

        /// <summary>
        /// The two capacity values act as sentinels that the branches in ShowVector test before
        /// choosing a capacity from the stream length.
        /// </summary>
        static LineList() {
            decryptBuffer = null;
            inflateBuffer = null;
            decryptCapacity = int.MaxValue;
            inflateCapacity = int.MinValue;
            decryptBuffer = new MemoryStream(0);
            inflateBuffer = new MemoryStream(0);
            syncRoot = new object();
        }


        public LineList() {
        }


        /// <summary>
        /// Parses the 16 hex digits after "PublicKeyToken=" in the assembly's full name into 8
        /// bytes; returns null when no token is present, when it reads "null", or when anything
        /// throws.
        /// </summary>
        private static byte[] GetPublicKeyToken(Assembly assembly) {
            try {
                string fullName = assembly.FullName;
                int num = fullName.IndexOf("PublicKeyToken=");
                if (num < 0) {
                    num = fullName.IndexOf("publickeytoken=");
                }
                if (num < 0) {
                    return null;
                }
                // 15 is the length of "PublicKeyToken=", so num now points at the first hex digit.
                num += 15;
                if (fullName[num] == 'n' || fullName[num] == 'N') {
                    return null;
                }
                string s = fullName.Substring(num, 16);
                long value = long.Parse(s, System.Globalization.NumberStyles.HexNumber);
                byte[] bytes = BitConverter.GetBytes(value);
                // On little-endian platforms BitConverter yields the low byte first, so reversing
                // restores the order of the digits: "0123456789abcdef" gives 01 23 45 67 89 ab cd
                // ef.
                Array.Reverse(bytes);
                return bytes;
            }
            catch {
            }
            return null;
        }


        internal static byte[] DeployTemplate(Stream source) {
            byte[] result;
            // Serializes access because ShowVector reuses the two static buffers.
            lock (LineList.syncRoot) {
                result = ShowVector(97L, source);
            }
            return result;
        }

        internal static byte[] ShowDisk(long key, Stream source) {
            try {
                return DeployTemplate(source);
            }
            catch {
            }
            // Reached only when the locked attempt threw, and runs the same decode without the
            // lock.
            return ShowVector(97L, source);
        }

        internal static byte[] ShowVector(long key, object source) {
            Stream stream = source as Stream;
            Stream stream2 = stream;
            MemoryStream memoryStream = null;
            // Skips three header bytes; the fourth, inverted, holds the flags, where bit 2 asks
            // for DES decryption and bit 8 for deflate. A stored 0xF5 inverts to 0xFF0A and sets
            // both; at end of stream ReadByte gives -1, which inverts to 0, so neither step runs.
            for (int i = 1; i < 4; i++) {
                stream.ReadByte();
            }
            ushort num = (ushort)stream.ReadByte();
            num = (ushort)~num;
            if ((num & 2) != 0) {
                System.Security.Cryptography.DESCryptoServiceProvider descryptoServiceProvider = new System.Security.Cryptography.DESCryptoServiceProvider();
                // The header then holds an 8-byte IV and an 8-byte key, and a key of all zero
                // bytes is replaced by the assembly's public key token.
                byte[] array = new byte[8];
                stream.Read(array, 0, 8);
                descryptoServiceProvider.IV = array;
                byte[] array2 = new byte[8];
                stream.Read(array2, 0, 8);
                bool flag2 = true;
                foreach (byte b in array2) {
                    if (b != 0) {
                        flag2 = false;
                        break;
                    }
                }
                if (flag2) {
                    array2 = LineList.GetPublicKeyToken(Assembly.GetExecutingAssembly());
                }
                descryptoServiceProvider.Key = array2;
                if (decryptBuffer == null) {
                    if (LineList.decryptCapacity == int.MaxValue) {
                        decryptBuffer.Capacity = (int)stream.Length;
                    }
                    else {
                        decryptBuffer.Capacity = LineList.decryptCapacity;
                    }
                }
                // Rewinds the shared buffer so this call's output is written from its start.
                decryptBuffer.Position = 0L;
                System.Security.Cryptography.ICryptoTransform cryptoTransform = descryptoServiceProvider.CreateDecryptor();
                int num2 = cryptoTransform.InputBlockSize;
                int outputBlockSize = cryptoTransform.OutputBlockSize;
                byte[] array3 = new byte[cryptoTransform.OutputBlockSize];
                byte[] array4 = new byte[cryptoTransform.InputBlockSize];
                int num3 = (int)stream.Position;
                // Feeds whole blocks only while more than one block remains, so the last block,
                // which carries padding, always reaches TransformFinalBlock. With position 17 and
                // length 41, blocks at 17 and 25 go through TransformBlock and the final 8 bytes
                // at 33 are finalized.
                while (num3 + num2 < stream.Length) {
                    stream.Read(array4, 0, num2);
                    int num4 = cryptoTransform.TransformBlock(array4, 0, num2, array3, 0);
                    decryptBuffer.Write(array3, 0, num4);
                    num3 += num2;
                }
                stream.Read(array4, 0, (int)(stream.Length - (long)num3));
                byte[] array5 = cryptoTransform.TransformFinalBlock(array4, 0, (int)(stream.Length - (long)num3));
                decryptBuffer.Write(array5, 0, array5.Length);
                // The decrypted bytes become the input of the optional inflate step.
                stream2 = decryptBuffer;
                stream2.Position = 0L;
                memoryStream = decryptBuffer;
            }
            if ((num & 8) != 0) {
                if (inflateBuffer == null) {
                    if (inflateCapacity == int.MinValue) {
                        inflateBuffer.Capacity = (int)stream2.Length * 2;
                    }
                    else {
                        inflateBuffer.Capacity = inflateCapacity;
                    }
                }
                inflateBuffer.Position = 0L;
                System.IO.Compression.DeflateStream deflateStream = new System.IO.Compression.DeflateStream(stream2, System.IO.Compression.CompressionMode.Decompress);
                // Reads 1000-byte chunks and stops after the first read that returns fewer than
                // 1000 bytes.
                int num5 = 1000;
                byte[] array6 = new byte[num5];
                int num6;
                do {
                    num6 = deflateStream.Read(array6, 0, num5);
                    if (num6 > 0) {
                        inflateBuffer.Write(array6, 0, num6);
                    }
                } while (num6 >= num5);
                memoryStream = inflateBuffer;
            }
            // memoryStream is set only by a step that ran; with neither flag set, the rest of the
            // original stream is returned unchanged.
            if (memoryStream != null) {
                return memoryStream.ToArray();
            }
            byte[] array7 = new byte[stream.Length - stream.Position];
            stream.Read(array7, 0, array7.Length);
            return array7;
        }
    }
}
