using System;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading;

namespace GALVENO.ConcServicePresentation {
    /// <summary>
    /// Decodes an embedded resource stream: an optional DES decryption pass, then an optional
    /// deflate pass, returning the resulting bytes.
    /// </summary>
    internal class BuilderResolver {
        static readonly object objectLock;
        static readonly int decryptCapacity;
        static readonly int inflateCapacity;
        static readonly MemoryStream decryptBuffer;
        static readonly MemoryStream inflateBuffer;
        /// <summary>
        /// The two buffers are shared by every call, so callers must hold objectLock while using
        /// them. DisposeSymbol does this.
        /// </summary>
        static BuilderResolver() {
            decryptBuffer = null;
            inflateBuffer = null;
            decryptCapacity = Int32.MaxValue;
            inflateCapacity = Int32.MinValue;
            decryptBuffer = new MemoryStream(0);
            inflateBuffer = new MemoryStream(0);
            objectLock = new object();
        }
        /// <summary>
        /// Keeps only the simple name, the text before the first comma of FullName. A name without
        /// a comma is returned whole.
        /// </summary>
        static string GetAssemblyName(Assembly assembly) {
            String str = assembly.FullName;
            int cutpoint = str.IndexOf(',');
            if (cutpoint >= 0) {
                str = str.Substring(0, cutpoint);
            }
            return str;
        }
        /// <summary>
        /// Reads the 16 hex digits after "PublicKeyToken=" as a 64-bit value and returns its 8
        /// bytes, most significant first. Returns null for an unsigned assembly ("null" token), a
        /// missing token, or any parse failure.
        /// </summary>
        static byte[] GetPublicKeyToken(Assembly assembly) {
            try {
                String str = assembly.FullName;
                int idx = str.IndexOf("PublicKeyToken=");
                if (idx < 0) {
                    idx = str.IndexOf("publickeytoken=");
                }
                if (idx < 0) {
                    return null;
                }
                // 15 is the length of "PublicKeyToken=", so idx now points at the first hex digit.
                idx += 15;
                if ((str[idx] == 'n') || (str[idx] == 'N')) {
                    return null;
                }
                string key = str.Substring(idx, 16);
                long value = Int64.Parse(key, System.Globalization.NumberStyles.HexNumber);
                // BitConverter yields little-endian bytes on the usual platforms. Reversing them
                // restores the order the digits were written in.
                var ret = BitConverter.GetBytes(value);
                Array.Reverse(ret);
                return ret;
            } catch {
            }
            return null;
        }
        /// <summary>
        /// Serialises access to the shared static buffers used by HideAssembly.
        /// </summary>
        internal static byte[] DisposeSymbol(Stream jump) {
            byte[] numArray;
            Monitor.Enter(objectLock);
            try {
                numArray = HideAssembly(97L, jump);
            } finally {
                Monitor.Exit(objectLock);
            }
            return numArray;
        }
        /// <summary>
        /// The module argument is not used. On any failure the decode is retried once without
        /// taking the lock.
        /// </summary>
        internal static byte[] ConnectQueue(long module, Stream symbol) {
            try {
                return DisposeSymbol(symbol);
            } catch {
                return HideAssembly(97L, symbol);
            }
        }
        /// <summary>
        /// Stream layout: three skipped bytes, then one flags byte stored inverted. After
        /// inversion, bit 2 selects DES and bit 8 selects deflate. With neither bit set, the rest
        /// of the stream is returned as-is.
        /// </summary>
        internal static byte[] HideAssembly(long version, object value) {
            Stream input = value as Stream;
            Stream source = input;
            MemoryStream result = null;

            for (int i = 1; i < 4; i++) {
                input.ReadByte();
            }
            // ReadByte returns -1 at end of stream. Cast to ushort and inverted, that gives 0, so
            // neither pass runs.
            ushort flags = (ushort)input.ReadByte();
            flags = (ushort)~flags;
            if ((flags & 2) != 0) {
                var des = new DESCryptoServiceProvider();
                // The DES header is an 8-byte IV followed by an 8-byte key.
                byte[] iv = new byte[8];
                input.Read(iv, 0, 8);
                des.IV = iv;
                byte[] key = new byte[8];
                input.Read(key, 0, 8);
                bool keyIsEmpty = true;
                foreach (byte keyByte in key) {
                    if (keyByte != 0) {
                        keyIsEmpty = false;
                        break;
                    }
                }
                // An all-zero stored key means the key comes from the executing assembly's public
                // key token. For an unsigned assembly that token is null.
                if (keyIsEmpty) {
                    key = GetPublicKeyToken(Assembly.GetExecutingAssembly());
                }
                des.Key = key;
                if (decryptBuffer == null) {
                    if (decryptCapacity == Int32.MaxValue) {
                        decryptBuffer.Capacity = (int)input.Length;
                    } else {
                        decryptBuffer.Capacity = decryptCapacity;
                    }
                }
                // The buffer is rewound but not truncated. Each call overwrites from position 0,
                // and bytes left over from a longer earlier result stay past the new end.
                decryptBuffer.Position = 0L;
                var transform = des.CreateDecryptor();
                {
                    int inputBlockSize = transform.InputBlockSize;
                    int outputBlockSize = transform.OutputBlockSize;
                    var outputBlock = new byte[outputBlockSize];
                    var inputBlock = new byte[inputBlockSize];
                    int position = (int)input.Position;
                    // Every whole block except the last goes through TransformBlock. The
                    // remainder, from 1 byte up to one full block, goes to TransformFinalBlock so
                    // padding is removed there.
                    for (; position + inputBlockSize < input.Length; position += inputBlockSize) {
                        input.Read(inputBlock, 0, inputBlockSize);
                        int count = transform.TransformBlock(inputBlock, 0, inputBlockSize, outputBlock, 0);
                        decryptBuffer.Write(outputBlock, 0, count);
                    }
                    input.Read(inputBlock, 0, (int)(input.Length - position));
                    byte[] finalBlock = transform.TransformFinalBlock(inputBlock, 0, (int)(input.Length - position));
                    decryptBuffer.Write(finalBlock, 0, finalBlock.Length);
                    // When both passes are used, deflate reads from the decrypted buffer, so
                    // decryption must come first.
                    source = decryptBuffer;
                    source.Position = 0L;
                    result = decryptBuffer;
                }
            }
            if ((flags & 8) != 0) {
                if (inflateBuffer == null) {
                    if (inflateCapacity == Int32.MinValue) {
                        inflateBuffer.Capacity = ((int)source.Length) * 2;
                    } else {
                        inflateBuffer.Capacity = inflateCapacity;
                    }
                }
                inflateBuffer.Position = 0L;
                // Inflates in chunks of 1000 bytes into the shared buffer.
                var inflater = new DeflateStream(source, CompressionMode.Decompress);
                int chunkSize = 1000;
                int read;
                byte[] chunk = new byte[chunkSize];
                do {
                    read = inflater.Read(chunk, 0, chunkSize);
                    if (read > 0) {
                        inflateBuffer.Write(chunk, 0, read);
                    }
                }
                while (read >= chunkSize);
                result = inflateBuffer;
            }
            if (result != null) {
                // ToArray copies up to the stream's Length, which is at least as far as any
                // earlier call wrote.
                return result.ToArray();
            }
            // Reached only when neither flag is set. The unread tail of the input is returned.
            byte[] remaining = new byte[(input.Length - input.Position)];
            input.Read(remaining, 0, remaining.Length);
            return remaining;
        }
    }
}
