/*
 * Loads an embedded manifest resource once, turns it into a byte table and reads length-prefixed
 * UTF-16 strings out of it by offset. The static constructor of ResourceStrings resolves the
 * resource name from a Base64 literal at run time and hands the stream to ResourceDecoder.Decode,
 * which tries a locked decode and retries without the lock if that throws. DecodeStream reads a
 * small header, then may DES-decrypt and may inflate the payload. Both steps write into two static
 * MemoryStreams shared by all calls, which is why the locked path serializes access through
 * syncRoot. GetString then slices strings out of the decoded table.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;

namespace PrideZa.Structure {
    internal class ResourceStrings {
        /// <summary>
        /// Decoded string table, filled by the static constructor before any GetString call can
        /// index into it.
        /// </summary>
        internal static readonly byte[] data;

        static ResourceStrings() {
            if (data == null) {
                // The resource name is kept Base64-encoded and turned back into UTF-8 text before
                // the lookup; GetManifestResourceStream returns null when no resource of that name
                // is embedded.
                string resourceName = "SWRlYVN0YXRpQ2EuU3RydWN0dXJlJA==";
                byte[] nameBytes = System.Convert.FromBase64String(resourceName);
                resourceName = System.Text.Encoding.UTF8.GetString(nameBytes, 0, nameBytes.Length);
                System.IO.Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
                data = PrideZa.Structure.ResourceDecoder.Decode(97L, stream);
            }
        }

        public ResourceStrings() {
        }

        /// <summary>
        /// Reads a length prefix at offset, then that many bytes of UTF-16LE text. The top two bits
        /// of the first byte pick the prefix width: a clear top bit means one byte (0 to 127), bits
        /// 10 mean two bytes with 14 value bits, and bits 11 mean four bytes with 30 value bits.
        /// The length counts bytes, not characters.
        /// </summary>
        internal static string GetString(int offset) {
            int length = 0;
            if ((data[offset] & 0x80) == 0) {
                length = data[offset];
                offset++;
            } else if ((data[offset] & 0x40) == 0) {
                // Masking with -129 clears bit 7. Example: bytes 0x81 0x02 give (0x01 << 8) | 0x02
                // = 258 bytes, which decode to 129 characters.
                length = ((data[offset] & -129) << 8);
                length |= data[offset + 1];
                offset += 2;
            } else {
                // Masking with -193 clears bits 7 and 6 (0xC0), so only the 30 length bits remain
                // across the four bytes.
                length = ((data[offset] & -193) << 24);
                length |= data[offset + 1] << 16;
                length |= data[offset + 2] << 8;
                length |= data[offset + 3];
                offset += 4;
            }
            // A zero length returns the shared empty string without reading any text bytes.
            if (length < 1) {
                return string.Empty;
            }
            string text = System.Text.Encoding.Unicode.GetString(data, offset, length);
            // Interning makes repeated lookups of equal text return one shared string instance.
            return string.Intern(text);
        }
    }

    internal class ResourceDecoder {
        /// <summary>
        /// Guards the two shared buffers below while DecodeLocked runs.
        /// </summary>
        private static readonly object syncRoot;
        private static readonly int decryptCapacity;
        private static readonly int inflateCapacity;
        /// <summary>
        /// decryptBuffer and inflateBuffer are reused by every decode call, and each call rewinds
        /// them to position 0 before writing.
        /// </summary>
        private static readonly System.IO.MemoryStream decryptBuffer;
        private static readonly System.IO.MemoryStream inflateBuffer;
        private static readonly byte marker;

        static ResourceDecoder() {
            decryptBuffer = null;
            inflateBuffer = null;
            // These sentinel values are what DecodeStream compares against when it picks between a
            // capacity derived from the input and the stored capacity.
            decryptCapacity = int.MaxValue;
            inflateCapacity = int.MinValue;
            decryptBuffer = new System.IO.MemoryStream(0);
            inflateBuffer = new System.IO.MemoryStream(0);
            syncRoot = new object();
        }

        public ResourceDecoder() {
        }

        private static string GetAssemblyName(System.Reflection.Assembly assembly) {
            string name = assembly.FullName;
            int index = name.IndexOf(',');
            if (index >= 0) {
                name = name.Substring(0, index);
            }
            return name;
        }

        /// <summary>
        /// Takes the 16 hex digits after PublicKeyToken= in the assembly's full name and returns
        /// them as 8 bytes. It returns null when the name carries no token, when the token is null,
        /// or when anything throws, for example Substring on a token shorter than 16 characters.
        /// </summary>
        private static byte[] GetPublicKeyToken(System.Reflection.Assembly assembly) {
            try {
                string name = assembly.FullName;
                int index = name.IndexOf("PublicKeyToken=");
                if (index < 0) {
                    index = name.IndexOf("publickeytoken=");
                }
                if (index < 0) {
                    return null;
                }
                index += 15;
                if (name[index] == 'n' || name[index] == 'N') {
                    return null;
                }
                string token = name.Substring(index, 16);
                long value = long.Parse(token, System.Globalization.NumberStyles.HexNumber);
                byte[] bytes = System.BitConverter.GetBytes(value);
                // BitConverter yields the machine's byte order. On a little-endian machine the
                // reversal restores the written digit order, so token 0123456789abcdef yields
                // 0x01, 0x23 … 0xef.
                System.Array.Reverse(bytes);
                return bytes;
            } catch {
            }
            return null;
        }

        internal static byte[] DecodeLocked(System.IO.Stream stream) {
            byte[] result;
            object lockObject;
            // Only one thread at a time may decode, because DecodeStream writes into the static
            // buffers.
            System.Threading.Monitor.Enter(lockObject = PrideZa.Structure.ResourceDecoder.syncRoot);
            try {
                result = PrideZa.Structure.ResourceDecoder.DecodeStream(97L, stream);
            }
            finally {
                System.Threading.Monitor.Exit(lockObject);
            }
            return result;
        }

        /// <summary>
        /// The long parameter is not read. If the locked decode throws, the same stream is decoded
        /// again without the lock, starting from wherever the failed attempt left the stream's
        /// position.
        /// </summary>
        internal static byte[] Decode(long unused, System.IO.Stream stream) {
            try {
                return PrideZa.Structure.ResourceDecoder.DecodeLocked(stream);
            }
            catch {
                return PrideZa.Structure.ResourceDecoder.DecodeStream(97L, stream);
            }
        }

        /// <summary>
        /// Stream layout: three ignored bytes, one flag byte, then the payload. The flag byte is
        /// inverted before testing, so a clear header bit turns a step on. Example: 0xF5 inverts to
        /// 0x0A in its low byte, which sets bit 2 (decrypt) and bit 8 (inflate). 0xFF inverts to
        /// 0xFF00, so the rest of the stream is returned unchanged.
        /// </summary>
        internal static byte[] DecodeStream(long unused, object source) {
            System.IO.Stream input = source as System.IO.Stream;
            System.IO.Stream current = input;
            System.IO.MemoryStream output = null;
            int i;
            for (i = 1; i < 4; i++) {
                input.ReadByte();
            }
            ushort flags = (ushort)input.ReadByte();
            flags = (ushort)~flags;
            if ((flags & 2) != 0) {
                System.Security.Cryptography.DESCryptoServiceProvider des = new System.Security.Cryptography.DESCryptoServiceProvider();
                byte[] iv = new byte[8];
                // When the decrypt bit is set, the next 16 bytes are the 8-byte IV followed by the
                // 8-byte DES key.
                input.Read(iv, 0, 8);
                des.IV = iv;
                byte[] key = new byte[8];
                input.Read(key, 0, 8);
                bool keyEmpty = true;
                foreach (byte keyByte in key) {
                    if (keyByte != 0) {
                        keyEmpty = false;
                        break;
                    }
                }
                // When every key byte read is zero, the key comes from the executing assembly's
                // public key token instead. That lookup can return null, and assigning null to Key
                // throws.
                if (keyEmpty) {
                    key = PrideZa.Structure.ResourceDecoder.GetPublicKeyToken(System.Reflection.Assembly.GetExecutingAssembly());
                }
                des.Key = key;
                if (PrideZa.Structure.ResourceDecoder.decryptBuffer == null) {
                    if (PrideZa.Structure.ResourceDecoder.decryptCapacity == int.MaxValue) {
                        PrideZa.Structure.ResourceDecoder.decryptBuffer.Capacity = (int)input.Length;
                    } else {
                        PrideZa.Structure.ResourceDecoder.decryptBuffer.Capacity = PrideZa.Structure.ResourceDecoder.decryptCapacity;
                    }
                }
                // Writes start at position 0 of the shared buffer.
                PrideZa.Structure.ResourceDecoder.decryptBuffer.Position = 0L;
                {
                    System.Security.Cryptography.ICryptoTransform decryptor = des.CreateDecryptor();
                    {
                        int inputBlockSize = decryptor.InputBlockSize;
                        int outputBlockSize = decryptor.OutputBlockSize;
                        {
                            byte[] outputBlock = new byte[decryptor.OutputBlockSize];
                            {
                                byte[] inputBlock = new byte[decryptor.InputBlockSize];
                                {
                                    // The local position mirrors the stream position, because
                                    // input.Position is not re-read inside the loop.
                                    int position = (int)input.Position;
                                    {
                                        int written;
                                        // Full blocks are transformed while more than one block of
                                        // bytes remains, so the last 1 to inputBlockSize bytes
                                        // always go to TransformFinalBlock, which strips padding.
                                        // Example: with 8-byte blocks and 24 payload bytes after
                                        // the 20-byte header, two blocks pass through
                                        // TransformBlock and the final 8 bytes through
                                        // TransformFinalBlock.
                                        while (position + inputBlockSize < input.Length) {
                                            input.Read(inputBlock, 0, inputBlockSize);
                                            written = decryptor.TransformBlock(inputBlock, 0, inputBlockSize, outputBlock, 0);
                                            PrideZa.Structure.ResourceDecoder.decryptBuffer.Write(outputBlock, 0, written);
                                            position += inputBlockSize;
                                        }
                                        input.Read(inputBlock, 0, (int)(input.Length - position));
                                        {
                                            byte[] finalBlock = decryptor.TransformFinalBlock(inputBlock, 0, (int)(input.Length - position));
                                            PrideZa.Structure.ResourceDecoder.decryptBuffer.Write(finalBlock, 0, finalBlock.Length);
                                            // The decrypted bytes become the source for the
                                            // inflate step, and they are the result when no
                                            // inflate follows.
                                            current = PrideZa.Structure.ResourceDecoder.decryptBuffer;
                                            current.Position = 0L;
                                            output = PrideZa.Structure.ResourceDecoder.decryptBuffer;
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
                            {
                                // Inflation reads from current. That is the decrypted buffer if
                                // decryption ran, or otherwise the raw input positioned just after
                                // the flag byte.
                                if ((flags & 8) != 0) {
                                    if (PrideZa.Structure.ResourceDecoder.inflateBuffer == null) {
                                        if (PrideZa.Structure.ResourceDecoder.inflateCapacity == int.MinValue) {
                                            PrideZa.Structure.ResourceDecoder.inflateBuffer.Capacity = (int)current.Length * 2;
                                        } else {
                                            PrideZa.Structure.ResourceDecoder.inflateBuffer.Capacity = PrideZa.Structure.ResourceDecoder.inflateCapacity;
                                        }
                                    }
                                    PrideZa.Structure.ResourceDecoder.inflateBuffer.Position = 0L;
                                    System.IO.Compression.DeflateStream deflate = new System.IO.Compression.DeflateStream(current, System.IO.Compression.CompressionMode.Decompress);
                                    int bufferSize = 1000;
                                    byte[] buffer = new byte[bufferSize];
                                    int read;
                                    // Chunks of up to 1000 bytes are copied, and the loop
                                    // continues only while a read fills the whole chunk.
                                    do {
                                        read = deflate.Read(buffer, 0, bufferSize);
                                        if (read > 0) {
                                            PrideZa.Structure.ResourceDecoder.inflateBuffer.Write(buffer, 0, read);
                                        }
                                    }
                                    while (read >= bufferSize);
                                    output = PrideZa.Structure.ResourceDecoder.inflateBuffer;
                                }
                                // When neither step ran, output stays null and the bytes from the
                                // input's current position to its end are returned directly.
                                if (output != null) {
                                    return output.ToArray();
                                }
                                byte[] raw = new byte[input.Length - input.Position];
                                input.Read(raw, 0, raw.Length);
                                return raw;
                            }
                        }
                    }
                }
            }
        }
    }
}
