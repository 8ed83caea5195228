/*
 * Turns a packed byte stream into a byte array. A flag byte selects DES decryption, Deflate
 * decompression, both in that order, or neither. The decrypt and inflate buffers are static
 * MemoryStreams created once and reused by every call, which is why PublishDialog holds syncRoot
 * around AddAssistant. GetPublicKeyToken supplies a fallback DES key taken from the executing
 * assembly's name.
 */
using System;
using System.IO;

namespace GALVENO.SteelServiceOne
{
	internal class RegistryCollection
	{
		private static readonly object syncRoot = new object();

		private static readonly int decryptCapacity = int.MaxValue;

		private static readonly int inflateCapacity = int.MinValue;

		private static readonly MemoryStream decryptBuffer = null;

		private static readonly MemoryStream inflateBuffer = null;

		private static readonly byte reserved;

		static RegistryCollection()
		{
			MemoryStream memoryStream = (decryptBuffer = new MemoryStream(0));
			memoryStream = (inflateBuffer = new MemoryStream(0));
		}

		private static string GetAssemblyShortName(System.Reflection.Assembly assembly)
		{
			string fullName = assembly.FullName;
			int num = fullName.IndexOf(',');
			if (num >= 0)
			{
				fullName = fullName.Substring(0, num);
			}
			return fullName;
		}

		/// <summary>
		/// Takes the 16 hex digits after PublicKeyToken= and, on a little-endian machine, returns
		/// them as 8 bytes in text order; e.g. 0123456789abcdef gives 01 23 45 67 89 ab cd ef. A
		/// null token, a missing marker or any parse error returns null.
		/// </summary>
		private static byte[] GetPublicKeyToken(System.Reflection.Assembly assembly)
		{
			try
			{
				string fullName = assembly.FullName;
				int num = fullName.IndexOf("PublicKeyToken=");
				if (num < 0)
				{
					num = fullName.IndexOf("publickeytoken=");
				}
				if (num < 0)
				{
					return null;
				}
				num += 15;
				if (fullName[num] == 'n' || fullName[num] == 'N')
				{
					return null;
				}
				string value = fullName.Substring(num, 16);
				long value2 = long.Parse(value, System.Globalization.NumberStyles.HexNumber);
				byte[] array = BitConverter.GetBytes(value2);
				Array.Reverse(array);
				return array;
			}
			catch
			{
			}
			return null;
		}

		internal static byte[] PublishDialog(Stream source)
		{
			byte[] result;
			lock (syncRoot)
			{
				result = AddAssistant(97L, source);
			}
			return result;
		}

		internal static byte[] NavigateTemplate(long key, Stream source)
		{
			try
			{
				return PublishDialog(source);
			}
			catch
			{
				// If the locked path throws, the same decode is retried once without taking the
				// lock.
				return AddAssistant(97L, source);
			}
		}

		internal static byte[] AddAssistant(long key, object source)
		{
			Stream stream = source as Stream;
			Stream stream2 = stream;
			MemoryStream memoryStream = null;
			// The first three bytes are skipped, and the fourth, bitwise inverted, is the flag
			// word; e.g. 0xF5 inverts to 0xFF0A, which has both bit 2 (decrypt) and bit 8
			// (inflate) set. At end of stream ReadByte's -1 becomes 0xFFFF and inverts to 0, so no
			// flag is set.
			for (int i = 1; i < 4; i++)
			{
				stream.ReadByte();
			}
			ushort num = (ushort)stream.ReadByte();
			num = (ushort)(~num);
			if ((num & 2) != 0)
			{
				System.Security.Cryptography.DESCryptoServiceProvider dESCryptoServiceProvider = new System.Security.Cryptography.DESCryptoServiceProvider();
				byte[] array = new byte[8];
				// After the flag byte come an 8-byte IV and an 8-byte key; a key of only zero
				// bytes is replaced by the assembly's public key token.
				stream.Read(array, 0, 8);
				dESCryptoServiceProvider.IV = array;
				byte[] key2 = new byte[8];
				stream.Read(key2, 0, 8);
				bool flag = true;
				byte[] array2 = key2;
				foreach (byte b in array2)
				{
					if (b != 0)
					{
						flag = false;
						break;
					}
				}
				if (flag)
				{
					key2 = GetPublicKeyToken(System.Reflection.Assembly.GetExecutingAssembly());
				}
				dESCryptoServiceProvider.Key = key2;
				if (decryptBuffer == null)
				{
					decryptBuffer.Capacity = ((decryptCapacity != int.MaxValue) ? decryptCapacity : ((int)stream.Length));
				}
				decryptBuffer.Position = 0L;
				System.Security.Cryptography.ICryptoTransform cryptoTransform = dESCryptoServiceProvider.CreateDecryptor();
				int inputBlockSize = cryptoTransform.InputBlockSize;
				int outputBlockSize = cryptoTransform.OutputBlockSize;
				byte[] array3 = new byte[outputBlockSize];
				byte[] array4 = new byte[inputBlockSize];
				int num2;
				// Full blocks are decrypted while more than one block's worth remains, and the
				// remainder goes through TransformFinalBlock, which finishes the last block and
				// its padding.
				for (num2 = (int)stream.Position; num2 + inputBlockSize < stream.Length; num2 += inputBlockSize)
				{
					stream.Read(array4, 0, inputBlockSize);
					int count = cryptoTransform.TransformBlock(array4, 0, inputBlockSize, array3, 0);
					decryptBuffer.Write(array3, 0, count);
				}
				stream.Read(array4, 0, (int)(stream.Length - num2));
				byte[] array5 = cryptoTransform.TransformFinalBlock(array4, 0, (int)(stream.Length - num2));
				decryptBuffer.Write(array5, 0, array5.Length);
				// Pointing stream2 at the rewound decrypt buffer lets the inflate step read the
				// plaintext instead of the raw input.
				stream2 = decryptBuffer;
				stream2.Position = 0L;
				memoryStream = decryptBuffer;
			}
			if ((num & 8) != 0)
			{
				if (inflateBuffer == null)
				{
					inflateBuffer.Capacity = ((inflateCapacity != int.MinValue) ? inflateCapacity : ((int)stream2.Length * 2));
				}
				inflateBuffer.Position = 0L;
				System.IO.Compression.DeflateStream deflateStream = new System.IO.Compression.DeflateStream(stream2, System.IO.Compression.CompressionMode.Decompress);
				int num3 = 1000;
				byte[] buffer = new byte[num3];
				int num4;
				// Reads 1000-byte chunks and stops after the first read that returns fewer than
				// 1000 bytes.
				do
				{
					num4 = deflateStream.Read(buffer, 0, num3);
					if (num4 > 0)
					{
						inflateBuffer.Write(buffer, 0, num4);
					}
				}
				while (num4 >= num3);
				memoryStream = inflateBuffer;
			}
			if (memoryStream != null)
			{
				return memoryStream.ToArray();
			}
			// With no flag set, the bytes after the four-byte header are returned as they are.
			byte[] array6 = new byte[stream.Length - stream.Position];
			stream.Read(array6, 0, array6.Length);
			return array6;
		}
	}
}
