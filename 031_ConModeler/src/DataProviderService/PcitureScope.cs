/*
 * Unpacks a byte stream whose four-byte header ends in a byte that selects DES-CBC decryption, raw
 * Deflate decompression, both or neither. RebuildRegistry does the work. LoadImage wraps it in a
 * lock because decrypted and inflated bytes go into two static MemoryStreams shared by all calls.
 * DisconnectContext retries once without the lock if LoadImage throws. When the key bytes in the
 * stream are all zero, the key is taken from OpenMemory, which reads the executing assembly's
 * public key token.
 */
using System;
using System.Reflection;

using System.IO;
using System.Text;

namespace ConModeler.DataProviderService
{
	internal class PcitureScope
	{
		/// <summary>
		/// Lock object for LoadImage. logHandle receives decrypted output and nodeID receives
		/// inflated output, and both buffers are reused across calls.
		/// </summary>
		private static readonly object propStoreSet;
		private static readonly int childOutput;
		private static readonly int lastCategory;
		private static readonly MemoryStream logHandle;
		private static readonly MemoryStream nodeID;
		private static readonly byte timerHeader;
		static PcitureScope()
		{
			PcitureScope.logHandle = null;
			PcitureScope.nodeID = null;
			PcitureScope.childOutput = 2147483647;
			PcitureScope.lastCategory = -2147483648;
			PcitureScope.logHandle = new MemoryStream(0);
			PcitureScope.nodeID = new MemoryStream(0);
			PcitureScope.propStoreSet = new object();
		}

		/// <summary>
		/// Returns the simple name before the first comma of the full name, e.g. "Lib,
		/// Culture=neutral" gives "Lib". A name with no comma comes back whole.
		/// </summary>
		private static string InsertPage(Assembly assembly)
		{
			String text = assembly.FullName;
			Int32 commaIndex = text.IndexOf(',');
			if (commaIndex >= 0)
			{
				text = text.Substring(0, commaIndex);
			}
			return text;
		}

		/// <summary>
		/// Takes the 16 hex digits after "PublicKeyToken=" (15 characters, searched in two casings)
		/// and parses them as one Int64. It then reverses BitConverter's bytes, which on a
		/// little-endian machine restores textual order: "0123456789abcdef" gives 01 23 45 67 89 AB
		/// CD EF. A "null" token, a missing token or any parse error returns null.
		/// </summary>
		private static byte[] OpenMemory(Assembly assembly)
		{
			try
			{
				String text = assembly.FullName;
				Int32 tokenIndex = text.IndexOf("PublicKeyToken=");
				if (tokenIndex < 0)
				{
					tokenIndex = text.IndexOf("publickeytoken=");
				}
				if (tokenIndex < 0)
				{
					return null;
				}
				tokenIndex += 15;
				if (text[tokenIndex] == 'n' || text[tokenIndex] == 'N')
				{
					return null;
				}
				String tokenText = text.Substring(tokenIndex, 16);
				Int64 tokenValue = Int64.Parse(tokenText, System.Globalization.NumberStyles.HexNumber);
				byte[] bytes = BitConverter.GetBytes(tokenValue);
				Array.Reverse(bytes);
				return bytes;
			}
			catch
			{
			}
			return null;
		}

		internal static byte[] LoadImage(Stream source)
		{
			byte[] result;
			lock (PcitureScope.propStoreSet)
			{
				result = PcitureScope.RebuildRegistry(97L, source);
			}
			return result;
		}

		internal static byte[] DisconnectContext(Int64 key, Stream source)
		{
			try
			{
				return PcitureScope.LoadImage(source);
			}
			catch
			{
				return PcitureScope.RebuildRegistry(97L, source);
			}
		}

		/// <summary>
		/// Reads and discards three bytes, then complements the fourth into flags: bit 2 asks for
		/// decryption and bit 8 for inflation. A header byte 0xF5 becomes 0xFF0A, which sets both.
		/// At end of stream, ReadByte's -1 complements to 0 and selects neither.
		/// </summary>
		internal static byte[] RebuildRegistry(Int64 key, Object source)
		{
			Stream stream = source as Stream;
			Stream dataStream = stream;
			MemoryStream resultStream = null;
			Int32 index;
			for (index = 1; index < 4; index++)
			{
				stream.ReadByte();
			}
			UInt16 flags = (UInt16)stream.ReadByte();
			flags = (UInt16)~flags;
			if ((flags & 2) != 0)
			{
				System.Security.Cryptography.DESCryptoServiceProvider desProvider = new System.Security.Cryptography.DESCryptoServiceProvider();
				// The eight-byte IV and then the eight-byte key follow the header directly, so the
				// ciphertext starts at offset 20.
				byte[] iv = new byte[8];
				stream.Read(iv, 0, 8);
				desProvider.IV = iv;
				byte[] desKey = new byte[8];
				stream.Read(desKey, 0, 8);
				bool keyIsEmpty = true;
				foreach (byte keyByte in desKey)
				{
					if (keyByte != 0)
					{
						keyIsEmpty = false;
						break;
					}
				}
				if (keyIsEmpty)
				{
					desKey = PcitureScope.OpenMemory(Assembly.GetExecutingAssembly());
				}
				desProvider.Key = desKey;
				if (PcitureScope.logHandle == null)
				{
					if (PcitureScope.childOutput == 2147483647)
					{
						PcitureScope.logHandle.Capacity = (Int32)stream.Length;
					}
					else
					{
						PcitureScope.logHandle.Capacity = PcitureScope.childOutput;
					}
				}
				PcitureScope.logHandle.Position = 0L;
				System.Security.Cryptography.ICryptoTransform cryptoTransform = desProvider.CreateDecryptor();
				Int32 inputBlockSize = cryptoTransform.InputBlockSize;
				Int32 outputBlockSize = cryptoTransform.OutputBlockSize;
				byte[] outputBlock = new byte[cryptoTransform.OutputBlockSize];
				byte[] inputBlock = new byte[cryptoTransform.InputBlockSize];
				Int32 position = (Int32)stream.Position;
				// Only blocks that end strictly before the stream's end go through TransformBlock.
				// The last block, even a full one, is left for TransformFinalBlock, which strips
				// the padding. With a 36-byte stream, one block covers bytes 20–27 and bytes 28–35
				// form the final block.
				while ((Int64)(position + inputBlockSize) < stream.Length)
				{
					stream.Read(inputBlock, 0, inputBlockSize);
					Int32 written = cryptoTransform.TransformBlock(inputBlock, 0, inputBlockSize, outputBlock, 0);
					PcitureScope.logHandle.Write(outputBlock, 0, written);
					position += inputBlockSize;
				}
				stream.Read(inputBlock, 0, (Int32)(stream.Length - (Int64)position));
				byte[] finalBlock = cryptoTransform.TransformFinalBlock(inputBlock, 0, (Int32)(stream.Length - (Int64)position));
				PcitureScope.logHandle.Write(finalBlock, 0, finalBlock.Length);
				dataStream = PcitureScope.logHandle;
				dataStream.Position = 0L;
				resultStream = PcitureScope.logHandle;
			}
			if ((flags & 8) != 0)
			{
				if (PcitureScope.nodeID == null)
				{
					if (PcitureScope.lastCategory == -2147483648)
					{
						PcitureScope.nodeID.Capacity = (Int32)dataStream.Length * 2;
					}
					else
					{
						PcitureScope.nodeID.Capacity = PcitureScope.lastCategory;
					}
				}
				PcitureScope.nodeID.Position = 0L;
				// Reads dataStream, which is the decrypted buffer when bit 2 was set and otherwise
				// the source just past the four header bytes.
				System.IO.Compression.DeflateStream deflateStream = new System.IO.Compression.DeflateStream(dataStream, System.IO.Compression.CompressionMode.Decompress);
				Int32 bufferSize = 1000;
				byte[] buffer = new byte[bufferSize];
				Int32 bytesRead;
				do
				{
					bytesRead = deflateStream.Read(buffer, 0, bufferSize);
					if (bytesRead > 0)
					{
						PcitureScope.nodeID.Write(buffer, 0, bytesRead);
					}
				}
				while (bytesRead >= bufferSize);
				resultStream = PcitureScope.nodeID;
			}
			// With neither flag set, the rest of the source after the header is returned as read.
			// Otherwise the inflated buffer is copied out, or the decrypted buffer when there was
			// no inflation.
			if (resultStream != null)
			{
				return resultStream.ToArray();
			}
			byte[] remaining = new byte[stream.Length - stream.Position];
			stream.Read(remaining, 0, remaining.Length);
			return remaining;
		}
	}

}
