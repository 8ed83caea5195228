/*
 * Turns a stream into a byte array. It skips a short header, then DES-decrypts and
 * Deflate-decompresses the rest, each step chosen by a flag bit in one header byte. The two steps
 * write into two static MemoryStreams that every call shares. For that reason ResolveBookmark runs
 * the work under a static lock. ImplicitResultsOnConstructors repeats the work without the lock if
 * the locked call throws.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Security;
using System.Security.Cryptography;
using System.Threading;

namespace GALVENO.PrestressUI
{
    internal class Pciture
    {
        /// <summary>
        /// Both work buffers start empty and grow as bytes are written.
        /// </summary>
        static Pciture()
        {
            activeStream = null;
            inactiveStream = null;
            activeHandler = Int32.MaxValue;
            searchEncoding = Int32.MinValue;
            activeStream = new MemoryStream(0);
            inactiveStream = new MemoryStream(0);
            _syncLock = new Object();
        }

        /// <summary>
        /// Cuts the assembly's full name at its first comma, so "Lib, Version=..." gives "Lib".
        /// With no comma the whole name is returned.
        /// </summary>
        static string ExecutePattern(Assembly context)
        {
            string idKey = context.FullName;
            int i = idKey.IndexOf(',');
            if (i >= 0)
            {
                idKey = idKey.Substring(0, i);
            }

            return idKey;
        }

        /// <summary>
        /// Returns null when the name has no token, when the token reads "null", or on any parse or
        /// range error, because the catch swallows it.
        /// </summary>
        static byte[] GetActiveTabDocumentModel(Assembly context)
        {
            try
            {
                string idKey = context.FullName;
                int index = idKey.IndexOf("PublicKeyToken=");
                if (index < 0)
                    index = idKey.IndexOf("publickeytoken=");

                if (index < 0)
                    return null;

                // 15 is the length of "PublicKeyToken=", so the index now points at the first
                // token digit.
                index += 15;
                if ((idKey[index] == 'n') || (idKey[index] == 'N'))
                    return null;

                string pToken = idKey.Substring(index, 16);
                long pt = long.Parse(pToken, System.Globalization.NumberStyles.HexNumber);
                byte[] bytePt = BitConverter.GetBytes(pt);
                // On a little-endian machine GetBytes puts the lowest byte first. Reversing
                // restores the written order, so "0123456789abcdef" gives 01 23 45 67 89 ab cd ef.
                Array.Reverse(bytePt);
                return bytePt;
            }
            catch
            {
            }
            return null;
        }

        static readonly object _syncLock;

        internal static byte[] ResolveBookmark(Stream dataStream)
        {
            byte[] result;
            // The lock is held for the whole transform because both work streams are static and
            // shared.
            Monitor.Enter(_syncLock);
            //locked
            try
            {
                result = ExecuteAssemblyAndClassInfo(97, dataStream);
            }
            finally
            {
                Monitor.Exit(_syncLock);
            }

            return result;
        }

        internal static byte[] ImplicitResultsOnConstructors(long nuint32, Stream dataStream)
        {
            try
            {
                return ResolveBookmark(dataStream);
            }
            catch
            {
                // On any exception from the locked path, the same transform runs again without the
                // lock.
                return ExecuteAssemblyAndClassInfo(97, dataStream);
            }
        }

        internal static byte[] ExecuteAssemblyAndClassInfo(long nuint32, object dataStream)
        {
            System.IO.Stream eStream = dataStream as System.IO.Stream;
            System.IO.Stream activeInputStream = eStream;
            MemoryStream ms = null;
            int i;
            // Reading starts at the stream's current position and discards three bytes before the
            // header byte.
            for (i = 1; i < 4; i++)
            {
                eStream.ReadByte();
            }

            ushort header = (ushort)eStream.ReadByte();
            // The flags are the complement of the stored byte. A stored 0xFD becomes 0xFF02, which
            // selects decryption only. At end of stream ReadByte's -1 casts to 0xFFFF and
            // complements to 0, so no flag is set.
            header = (ushort)~header;
            if ((header & 2) != 0)
            {
                DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                byte[] vi = new byte[8];
                // An 8-byte IV and then an 8-byte key follow the header, matching DES's 64-bit
                // block and key sizes.
                eStream.Read(vi, 0, 8);
                des.IV = vi;
                byte[] key = new byte[8];
                eStream.Read(key, 0, 8);
                bool l = true;
                foreach (byte k in key)
                {
                    if (k != 0)
                    {
                        l = false;
                        break;
                    }
                }

                // When every stored key byte is zero, the key is taken from the executing
                // assembly's public key token instead.
                if (l)
                {
                    key = GetActiveTabDocumentModel(Assembly.GetExecutingAssembly());
                }

                des.Key = key;
                if (activeStream == null)
                {
                    if (activeHandler == Int32.MaxValue)
                    {
                        activeStream.Capacity = (int)eStream.Length;
                    }
                    else
                    {
                        activeStream.Capacity = activeHandler;
                    }
                }

                activeStream.Position = 0;
                {
                    ICryptoTransform transform = des.CreateDecryptor();
                    byte[] buffer;
                    byte[] blockBytes;
                    int decryptedBytes;
                    {
                        int inputblocksize = transform.InputBlockSize;
                        int outputblocksize = transform.OutputBlockSize;
                        buffer = new byte[transform.OutputBlockSize];
                        blockBytes = new byte[transform.InputBlockSize];
                        int current;
                        // Full blocks are decrypted only while more than one block remains. This
                        // leaves one to eight bytes for TransformFinalBlock, which also removes
                        // the padding. With 24 bytes left, the loop handles 16 and the final call
                        // 8.
                        for (current = (int)eStream.Position; current + inputblocksize < eStream.Length; current += inputblocksize)
                        {
                            eStream.Read(blockBytes, 0, inputblocksize);
                            decryptedBytes = transform.TransformBlock(blockBytes, 0, inputblocksize, buffer, 0);
                            activeStream.Write(buffer, 0, decryptedBytes);
                        }

                        eStream.Read(blockBytes, 0, (int)(eStream.Length - current));
                        byte[] lastBlock = transform.TransformFinalBlock(blockBytes, 0, (int)(eStream.Length - current));
                        activeStream.Write(lastBlock, 0, lastBlock.Length);
                        // The decrypted buffer is rewound so that decompression, if flagged, reads
                        // it from the start.
                        activeInputStream = activeStream;
                        activeInputStream.Position = 0;
                        ms = activeStream;
                    }
                }
            }

            if ((header & 8) != 0)
            {
                if (inactiveStream == null)
                {
                    if (searchEncoding == Int32.MinValue)
                    {
                        inactiveStream.Capacity = (int)activeInputStream.Length * 2;
                    }
                    else
                    {
                        inactiveStream.Capacity = searchEncoding;
                    }
                }

                inactiveStream.Position = 0;
                // The input is the decrypted buffer when both flags are set, otherwise the
                // original stream just past the header.
                DeflateStream compressedzipStream = new DeflateStream(activeInputStream, CompressionMode.Decompress);
                int bytesRead;
                const int size = 1000;
                byte[] buffer = new byte[size];
                do
                {
                    bytesRead = compressedzipStream.Read(buffer, 0, size);
                    if (bytesRead > 0)
                    {
                        inactiveStream.Write(buffer, 0, bytesRead);
                    }
                }
                while (bytesRead >= size);
                ms = inactiveStream;
            }

            // ms refers to the last step that ran, with decompression taking precedence over
            // decryption. ToArray copies the buffer's full length whatever its position.
            if (ms != null)
                return ms.ToArray();
            else
            {
                // With neither flag set, the remaining bytes are returned as read.
                byte[] b = new byte[eStream.Length - eStream.Position];
                eStream.Read(b, 0, b.Length);
                return b;
            }
        }

        /// <summary>
        /// These work buffers are reused on every call.
        /// </summary>
        static readonly MemoryStream activeStream = null;
        static readonly MemoryStream inactiveStream = null;
        static readonly int activeHandler = Int32.MaxValue;
        static readonly int searchEncoding = Int32.MinValue;
    }
}
