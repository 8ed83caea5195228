/*
 * Turns a resource stream into plain bytes by reading a short header, then optionally
 * DES-decrypting and Deflate-inflating the rest. Both stages write into the static decryptBuffer
 * and inflateBuffer, which every call reuses. DecodeStream therefore brackets DecodeStreamCore
 * with calls on syncRoot, and DecodeOrFallback retries the core call if that throws. Decrypted
 * output becomes the inflate stage's input, and the last buffer written is returned as an array.
 * When neither stage runs, the rest of the input is returned unchanged.
 */
namespace Singletons
{
    using System.Globalization;
    using System.IO;
    using System.IO.Compression;
    using System.Reflection;
    using System.Security.Cryptography;

    internal class StreamDecoder
    {
        private static readonly object syncRoot;
        /// <summary>
        /// decryptCapacity and inflateCapacity hold the sentinels int.MaxValue and int.MinValue,
        /// which mean the buffer is sized from the stream length instead of a fixed value.
        /// </summary>
        private static readonly int decryptCapacity;
        private static readonly int inflateCapacity;
        private static readonly MemoryStream decryptBuffer;
        private static readonly MemoryStream inflateBuffer;

        static StreamDecoder()
        {
            decryptBuffer = null;
            inflateBuffer = null;
            decryptCapacity = int.MaxValue;
            inflateCapacity = int.MinValue;
            decryptBuffer = MemoryStreamFactory.InvokeStatic(0);
            inflateBuffer = MemoryStreamFactory.InvokeStatic(0);
            syncRoot = SingletonHolder065.InvokeStatic();
        }

        public StreamDecoder()
        {
        }

        /// <summary>
        /// Returns null when the name has no token, when the token text begins with n or N as in
        /// PublicKeyToken=null, or when parsing fails, since the catch swallows every exception.
        /// </summary>
        private static byte[] GetPublicKeyToken(Assembly assembly)
        {
            try
            {
                string fullName = AssemblyFullNameHolder.Invoke(assembly);
                int index = SingletonHolder073.Invoke(fullName, "PublicKeyToken=");
                if (index < 0)
                {
                    index = SingletonHolder073.Invoke(fullName, "publickeytoken=");
                }
                if (index < 0)
                {
                    return null;
                }
                // 15 is the length of "PublicKeyToken=", so index now points at the first hex
                // digit.
                index += 15;
                if (ServiceHolder78.Invoke(fullName, index) == 'n' || ServiceHolder78.Invoke(fullName, index) == 'N')
                {
                    return null;
                }
                // Takes 16 hex digits, parses them to a long, converts that to bytes through
                // SingletonHolder125 and reverses their order.
                string tokenText = SingletonHolder136.Invoke(fullName, index, 16);
                long token = ServiceHolder41.InvokeStatic(tokenText, NumberStyles.HexNumber);
                byte[] tokenBytes = SingletonHolder125.InvokeStatic(token);
                ArrayReverseHolder.InvokeStatic(tokenBytes);
                return tokenBytes;
            }
            catch
            {
            }
            return null;
        }

        internal static byte[] DecodeStream(Stream stream)
        {
            byte[] result;
            object lockObject;
            // The finally makes sure Holder100 runs on syncRoot even when decoding throws, so the
            // pairing with SingletonHolder115 is never left open.
            SingletonHolder115.InvokeStatic(lockObject = syncRoot);
            try
            {
                result = DecodeStreamCore(97L, stream);
            }
            finally
            {
                Holder100.InvokeStatic(lockObject);
            }
            return result;
        }

        internal static byte[] DecodeOrFallback(long key, Stream stream)
        {
            try
            {
                // If this call throws for any reason, the catch calls DecodeStreamCore once more
                // on the same stream object.
                return DecodeStream(stream);
            }
            catch
            {
                return DecodeStreamCore(97L, stream);
            }
        }

        internal static byte[] DecodeStreamCore(long key, object source)
        {
            Stream input = source as Stream;
            Stream current = input;
            MemoryStream output = null;
            int i;
            // The first three header values are read and discarded; the fourth is the flag word.
            for (i = 1; i < 4; i++)
            {
                int skipped = ServiceHolder05.Invoke(input);
            }
            ushort flags = (ushort)ServiceHolder05.Invoke(input);
            // Flags are stored complemented. A read value of 0xF5 becomes 0xFF0A, which sets bit 2
            // (decrypt) and bit 8 (inflate); 0xFD becomes 0xFF02, which only decrypts.
            flags = (ushort)~flags;
            if ((flags & 2) != 0)
            {
                DESCryptoServiceProvider des = SingletonHolder052.InvokeStatic();
                byte[] keyBytes = new byte[8];
                Holder075.Invoke(input, keyBytes, 0, 8);
                Holder002.Invoke(des, keyBytes);
                byte[] ivBytes = new byte[8];
                int ivRead = Holder075.Invoke(input, ivBytes, 0, 8);
                bool ivEmpty = true;
                foreach (byte ivByte in ivBytes)
                {
                    if (ivByte != 0)
                    {
                        ivEmpty = false;
                        break;
                    }
                }
                // An IV of all zero bytes is replaced by the public key token of the assembly from
                // Holder036, which is null when that assembly has no token.
                if (ivEmpty)
                {
                    ivBytes = GetPublicKeyToken(Holder036.InvokeStatic());
                }
                CipherIvHolder.Invoke(des, ivBytes);
                // Sizing happens only for a null buffer: the int.MaxValue sentinel means use the
                // input length, and any other value is used as given.
                if (decryptBuffer == null)
                {
                    if (decryptCapacity == int.MaxValue)
                    {
                        StreamCapacityHolder.Invoke(decryptBuffer, (int)ServiceHolder73.Invoke(input));
                    }
                    else
                    {
                        StreamCapacityHolder.Invoke(decryptBuffer, decryptCapacity);
                    }
                }
                // Rewinding to zero makes each call overwrite the shared buffer from its start.
                StreamPositionHolder.Invoke(decryptBuffer, 0L);
                int outputBlockSize, lastRead;
                {
                    ICryptoTransform decryptor = ServiceHolder58.Invoke(des);
                    {
                        int inputBlockSize = ServiceHolder19.Invoke(decryptor);
                        outputBlockSize = OutputBlockSizeHolder.Invoke(decryptor);
                        {
                            byte[] outputBlock = new byte[OutputBlockSizeHolder.Invoke(decryptor)];
                            {
                                byte[] inputBlock = new byte[ServiceHolder19.Invoke(decryptor)];
                                {
                                    int position = (int)Holder082.Invoke(input);
                                    {
                                        int written;
                                        // The strict < sends the last block through the final
                                        // transform even when it is full. With 8-byte blocks and
                                        // 24 bytes left, two blocks go through the loop and the
                                        // last 8 through Holder007.
                                        while (position + inputBlockSize < ServiceHolder73.Invoke(input))
                                        {
                                            int read = Holder075.Invoke(input, inputBlock, 0, inputBlockSize);
                                            written = ServiceHolder49.Invoke(decryptor, inputBlock, 0, inputBlockSize, outputBlock, 0);
                                            StreamWriteHolder.Invoke(decryptBuffer, outputBlock, 0, written);
                                            position += inputBlockSize;
                                        }
                                        lastRead = Holder075.Invoke(input, inputBlock, 0, (int)(ServiceHolder73.Invoke(input) - position));
                                        {
                                            byte[] finalBlock = Holder007.Invoke(decryptor, inputBlock, 0, (int)(ServiceHolder73.Invoke(input) - position));
                                            StreamWriteHolder.Invoke(decryptBuffer, finalBlock, 0, finalBlock.Length);
                                            // From here the rewound decrypted buffer is both the
                                            // source of the inflate stage and the default result.
                                            current = decryptBuffer;
                                            StreamPositionHolder.Invoke(current, 0L);
                                            output = decryptBuffer;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            {
                {
                    {
                        {
                            DeflateStream deflate;
                            int chunkSize, chunkRead;
                            byte[] chunk;
                            // Inflation reads from current, so it works on decrypted data when bit
                            // 2 was set and on the raw remainder of input otherwise.
                            if ((flags & 8) != 0)
                            {
                                if (inflateBuffer == null)
                                {
                                    // The int.MinValue sentinel sizes the buffer at twice the
                                    // source length.
                                    if (inflateCapacity == int.MinValue)
                                    {
                                        StreamCapacityHolder.Invoke(inflateBuffer, (int)ServiceHolder73.Invoke(current) * 2);
                                    }
                                    else
                                    {
                                        StreamCapacityHolder.Invoke(inflateBuffer, inflateCapacity);
                                    }
                                }
                                StreamPositionHolder.Invoke(inflateBuffer, 0L);
                                deflate = SingletonHolder144.InvokeStatic(current, CompressionMode.Decompress);
                                chunkSize = 1000;
                                chunk = new byte[chunkSize];
                                // Reads 1000-byte chunks and stops at the first read that returns
                                // fewer bytes than the chunk size, zero included.
                                do
                                {
                                    chunkRead = Holder075.Invoke(deflate, chunk, 0, chunkSize);
                                    if (chunkRead > 0)
                                    {
                                        StreamWriteHolder.Invoke(inflateBuffer, chunk, 0, chunkRead);
                                    }
                                } while (chunkRead >= chunkSize);
                                output = inflateBuffer;
                            }
                            // output holds the last stage that ran, so inflated bytes take
                            // precedence over decrypted ones.
                            if (output != null)
                            {
                                return StreamToArrayHolder.Invoke(output);
                            }
                            {
                                // With neither flag set, the remainder of input after the header
                                // is read directly and returned.
                                byte[] raw = new byte[ServiceHolder73.Invoke(input) - Holder082.Invoke(input)];
                                Holder075.Invoke(input, raw, 0, raw.Length);
                                return raw;
                            }
                        }
                    }
                }
            }
        }
    }
}
