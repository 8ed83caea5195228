/*
 * Decodes a resource stream into a byte array. After a short header, a flags byte chooses whether
 * the rest is DES-decrypted and whether it is then inflated with Deflate. Both steps build output
 * in shared static MemoryStreams, so ReadLockedBytes serializes calls under a lock, and
 * ReadBytesSafe retries without the lock if that throws. When neither step applies, the remaining
 * bytes are returned unchanged.
 */
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Security.Cryptography;
namespace App.Holders {
	internal class ResourceBlobReader {
		private static readonly object syncRoot;
		private static readonly int decryptCapacity;
		private static readonly int inflateCapacity;
		private static readonly System.IO.MemoryStream decryptBuffer;
		private static readonly System.IO.MemoryStream inflateBuffer;
		private static readonly byte tagValue;
		static ResourceBlobReader() {
			decryptBuffer = null;
			inflateBuffer = null;
			// These sentinels are compared in ReadBlobBytes to choose between sizing a buffer from
			// the input length and using a fixed capacity.
			decryptCapacity = int.MaxValue;
			inflateCapacity = int.MinValue;
			decryptBuffer = new System.IO.MemoryStream(0);
			inflateBuffer = new System.IO.MemoryStream(0);
			syncRoot = new object();
		}
		/// <summary>
		/// Returns the text before the first comma of the full name, or the whole name when there
		/// is no comma.
		/// </summary>
		private static string GetSimpleName(Assembly assembly) {
			string name = assembly.FullName;
			int commaIndex = name.IndexOf(',');
			if (commaIndex >= 0) {
				name = name.Substring(0, commaIndex);
			}
			return name;
		}
		/// <summary>
		/// Parses the 16 hex digits after the key into 8 bytes in textual order, so
		/// "0102030405060708" gives 01 02 … 08; on little-endian machines the reverse undoes
		/// BitConverter's order. It returns null when the key is absent, when the value is "null",
		/// or when parsing throws.
		/// </summary>
		private static byte[] GetPublicKeyToken(Assembly assembly) {
			try {
				string name = assembly.FullName;
				int index = name.IndexOf("PublicKeyToken=");
				if (index < 0) {
					index = name.IndexOf("publickeytoken=");
				}
				if (index < 0) {
					return null;
				}
				// 15 is the length of "PublicKeyToken=", so index now points at the first digit.
				index += 15;
				if (name[index] == 'n' || name[index] == 'N') {
					return null;
				}
				string tokenText = name.Substring(index, 16);
				long token = long.Parse(tokenText, NumberStyles.HexNumber);
				byte[] tokenBytes = BitConverter.GetBytes(token);
				Array.Reverse(tokenBytes);
				return tokenBytes;
			} catch {
			}
			return null;
		}
		internal static byte[] ReadLockedBytes(System.IO.Stream stream) {
			byte[] result;
			object lockObject;
			System.Threading.Monitor.Enter((lockObject = syncRoot));
			try {
				result = ReadBlobBytes(97L, stream);
			} finally {
				System.Threading.Monitor.Exit(lockObject);
			}
			return result;
		}
		internal static byte[] ReadBytesSafe(long tag, System.IO.Stream stream) {
			try {
				return ReadLockedBytes(stream);
			} catch {
				return ReadBlobBytes(97L, stream);
			}
		}
		internal static byte[] ReadBlobBytes(long tag, object data) {
			System.IO.Stream source = data as System.IO.Stream;
			System.IO.Stream current = source;
			System.IO.MemoryStream result = null;
			int index;
			// The loop runs for index 1, 2 and 3, discarding a three-byte header.
			for (index = 1; index < 4; index++) {
				int skipped = source.ReadByte();
			}
			// The fourth byte is inverted. Bit 1 of the result enables DES and bit 3 enables
			// Deflate: stored 0xF5 becomes 0xFF0A, which sets both bits. At end of stream, -1
			// becomes 0xFFFF, then 0, so neither step runs.
			ushort flags = (ushort)source.ReadByte();
			flags = (ushort)~flags;
			if ((flags & (1 << 1)) != 0) {
				DESCryptoServiceProvider des = new DESCryptoServiceProvider();
				byte[] key = new byte[8];
				// The key and then the IV are each the next 8 raw bytes of the stream.
				int keyBytesRead = source.Read(key, 0, 8);
				des.Key = key;
				byte[] iv = new byte[8];
				int ivBytesRead = source.Read(iv, 0, 8);
				bool ivEmpty;
				ivEmpty = true;
				foreach (byte ivByte in iv) {
					if (ivByte != 0) {
						ivEmpty = false;
						break;
					}
				}
				// An all-zero IV is replaced by the executing assembly's public key token bytes.
				if (ivEmpty) {
					iv = GetPublicKeyToken(Assembly.GetExecutingAssembly());
				}
				des.IV = iv;
				if (decryptBuffer == null) {
					if (decryptCapacity == int.MaxValue) {
						decryptBuffer.Capacity = (int)source.Length;
					} else {
						decryptBuffer.Capacity = decryptCapacity;
					}
				}
				// The shared buffer is cleared before each use; callers get an independent copy
				// through ToArray.
				decryptBuffer.SetLength(0L);
				int outputBlockSize;
				{
					System.Security.Cryptography.ICryptoTransform decryptor = des.CreateDecryptor();
					int inputBlockSize = decryptor.InputBlockSize;
					outputBlockSize = decryptor.OutputBlockSize;
					byte[] outputBlock = new byte[decryptor.OutputBlockSize];
					byte[] inputBlock = new byte[decryptor.InputBlockSize];
					int position = (int)source.Position;
					int written;
					// Full blocks are transformed while more than one block remains. For 24
					// ciphertext bytes starting at 0, the loop handles positions 0 and 8, then
					// TransformFinalBlock gets the last 8 bytes and strips the padding.
					while (position + inputBlockSize < source.Length) {
						int bytesRead = source.Read(inputBlock, 0, inputBlockSize);
						written = decryptor.TransformBlock(inputBlock, 0, inputBlockSize, outputBlock, 0);
						decryptBuffer.Write(outputBlock, 0, written);
						position += inputBlockSize;
					}
					source.Read(inputBlock, 0, (int)(source.Length - position));
					byte[] finalBlock = decryptor.TransformFinalBlock(inputBlock, 0, (int)(source.Length - position));
					decryptBuffer.Write(finalBlock, 0, finalBlock.Length);
					// The decrypted output is rewound and becomes the input to the Deflate step.
					current = decryptBuffer;
					current.Position = 0L;
					result = decryptBuffer;
				}
			}
			if ((flags & (1 << 3)) != 0) {
				if (inflateBuffer == null) {
					if (inflateCapacity == int.MinValue) {
						inflateBuffer.Capacity = (int)current.Length * 2;
					} else {
						inflateBuffer.Capacity = inflateCapacity;
					}
				}
				inflateBuffer.SetLength(0L);
				// Inflates either the decrypted buffer or, without DES, the original stream from
				// just after the flags byte.
				System.IO.Compression.DeflateStream inflater = new System.IO.Compression.DeflateStream(current, System.IO.Compression.CompressionMode.Decompress);
				int chunkSize = 1000;
				byte[] chunk = new byte[chunkSize];
				int readCount;
				// Reads 1000-byte chunks and stops after the first read that returns fewer than
				// 1000 bytes.
				do {
					readCount = inflater.Read(chunk, 0, chunkSize);
					if (readCount > 0) {
						inflateBuffer.Write(chunk, 0, readCount);
					}
				} while (readCount >= chunkSize)
				;
				result = inflateBuffer;
			}
			if (result != null) {
				return result.ToArray();
			}
			{
				// With neither flag set, returns the bytes from the current position to the end of
				// the source.
				byte[] rest = new byte[(int)source.Length - (int)source.Position];
				source.Read(rest, 0, rest.Length);
				return rest;
			}
		}
	}
}
