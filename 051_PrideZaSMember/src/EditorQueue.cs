using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Security.Cryptography;

namespace PrideZa.SMember
{
	/// <summary>
	/// Unpacks an embedded resource stream, which may be DES-encrypted, deflate-compressed or both,
	/// into a byte array.
	/// </summary>
	internal class EditorQueue
	{
		private static readonly object syncRoot;

		private static readonly int decryptCapacity;

		private static readonly int inflateCapacity;

		private static readonly MemoryStream decryptBuffer;

		private static readonly MemoryStream inflateBuffer;

		private static readonly byte reserved;

		static EditorQueue()
		{
			EditorQueue.decryptBuffer = null;
			EditorQueue.inflateBuffer = null;
			// int.MaxValue and int.MinValue act as sentinels, meaning "size the buffer from the
			// stream length".
			EditorQueue.decryptCapacity = 2147483647;
			EditorQueue.inflateCapacity = -2147483648;
			EditorQueue.decryptBuffer = ImageFactoryDirectorySerializer.UpdateDirectory(0);
			EditorQueue.inflateBuffer = ImageFactoryDirectorySerializer.UpdateDirectory(0);
			// Both buffers are shared statics, so callers serialise on this lock.
			EditorQueue.syncRoot = ReferenceList.UpdateDirectory();
		}

		/// <summary>
		/// Returns the assembly name string up to its first comma, or the whole string if it has no
		/// comma.
		/// </summary>
		private static string UpdateDirectory(Assembly assembly)
		{
			string text = IconTableDirectorySerializer.UpdateDirectory(assembly);
			int num = PcitureDirectorySerializer.UpdateDirectory(text, ',');
			if (num >= 0)
			{
				text = DockingPaneEventArgs.UpdateDirectory(text, 0, num);
			}
			return text;
		}

		/// <summary>
		/// Parses the 16 hex digits after "PublicKeyToken=" into bytes. Returns null for a "null"
		/// token, when the token is absent, or on any parse error.
		/// </summary>
		private static byte[] GetPublicKeyToken(Assembly assembly)
		{
			try
			{
				string text = IconTableDirectorySerializer.UpdateDirectory(assembly);
				int num = GroupTreeDirectorySerializer.UpdateDirectory(text, "PublicKeyToken=");
				if (num < 0)
				{
					num = GroupTreeDirectorySerializer.UpdateDirectory(text, "publickeytoken=");
				}
				if (num >= 0)
				{
					// 15 is the length of "PublicKeyToken=", so num now points at the first hex
					// digit.
					num += 15;
					if (ViewConverterXmlFileInvoker.ExitAddin(text, num) == 'n' || ViewConverterXmlFileInvoker.ExitAddin(text, num) == 'N')
					{
						return null;
					}
					string text2 = DockingPaneEventArgs.UpdateDirectory(text, num, 16);
					long num2 = DiskCollectionDirectorySerializer.UpdateDirectory(text2, NumberStyles.HexNumber);
					byte[] array = PcitureTypeDirectorySerializer.UpdateDirectory(num2);
					ConfigQueueDirectorySerializer.UpdateDirectory(array);
					return array;
				}
			}
			catch
			{
			}
			return null;
		}

		/// <summary>
		/// Holds the lock for the whole unpack, because both static buffers are reused on each
		/// call.
		/// </summary>
		internal static byte[] UpdateDirectory(Stream stream)
		{
			byte[] array;
			object syncObject = EditorQueue.syncRoot;
			ClientCollectionDirectorySerializer.UpdateDirectory(syncObject);
			try
			{
				array = UpdateDirectory(97L, (object)stream);
			}
			finally
			{
				SelectionQueue.UpdateDirectory(syncObject);
			}
			return array;
		}

		/// <summary>
		/// If the locked path throws, the unpack is tried once more without the lock, and any
		/// second exception propagates to the caller.
		/// </summary>
		internal static byte[] UpdateDirectory(long rootCategory, Stream stream)
		{
			try
			{
				return UpdateDirectory(stream);
			}
			catch
			{
				return UpdateDirectory(97L, (object)stream);
			}
		}

		internal static byte[] UpdateDirectory(long rootCategory, object stream)
		{
			Stream input = stream as Stream;
			Stream source = input;
			MemoryStream memoryStream = null;
			// Three leading header values are read and discarded before the flags value.
			for (int i = 1; i < 4; i++)
			{
				StoreDictionaryDirectorySerializer.UpdateDirectory(input);
			}
			ushort flags = (ushort)StoreDictionaryDirectorySerializer.UpdateDirectory(input);
			// The flags are stored complemented, so a bit is set here only when it is clear in the
			// stream.
			flags = (ushort)~flags;
			if ((flags & 2) != 0)
			{
				DESCryptoServiceProvider des = DatabaseFactoryDirectorySerializer.UpdateDirectory();
				byte[] iv = new byte[8];
				// The stream stores the 8-byte IV before the 8-byte key.
				DialogTypeDirectorySerializer.UpdateDirectory(input, iv, 0, 8);
				MemoryStreamDirectorySerializer.UpdateDirectory(des, iv);
				byte[] key = new byte[8];
				DialogTypeDirectorySerializer.UpdateDirectory(input, key, 0, 8);
				bool keyEmpty = true;
				foreach (byte b in key)
				{
					if (b != 0)
					{
						keyEmpty = false;
						break;
					}
				}
				if (keyEmpty)
				{
					key = GetPublicKeyToken(SolutionScope.UpdateDirectory());
				}
				NodeInvokerDirectorySerializer.UpdateDirectory(des, key);
				if (EditorQueue.decryptBuffer == null)
				{
					// With the sentinel capacity, the buffer is sized from the input length,
					// because DES output is never longer than its input.
					if (EditorQueue.decryptCapacity == 2147483647)
					{
						BookmarkHelperDirectorySerializer.UpdateDirectory(EditorQueue.decryptBuffer, (int)GroupTypeDirectorySerializer.UpdateDirectory(input));
					}
					else
					{
						BookmarkHelperDirectorySerializer.UpdateDirectory(EditorQueue.decryptBuffer, EditorQueue.decryptCapacity);
					}
				}
				// Rewinds the shared buffer before reuse.
				PartitionHelperDirectorySerializer.UpdateDirectory(EditorQueue.decryptBuffer, 0L);
				ICryptoTransform transform = ServerInfoDirectorySerializer.UpdateDirectory(des);
				int inputBlockSize = ActivatorStreamDirectorySerializer.UpdateDirectory(transform);
				ConfigInfoDirectorySerializer.UpdateDirectory(transform);
				byte[] outputBlock = new byte[ConfigInfoDirectorySerializer.UpdateDirectory(transform)];
				byte[] inputBlock = new byte[ActivatorStreamDirectorySerializer.UpdateDirectory(transform)];
				int position = (int)SymbolQueueDirectorySerializer.UpdateDirectory(input);
				// Full blocks go through the block transform; the last, possibly partial, block
				// goes to the final transform, which handles padding.
				while (position + inputBlockSize < GroupTypeDirectorySerializer.UpdateDirectory(input))
				{
					DialogTypeDirectorySerializer.UpdateDirectory(input, inputBlock, 0, inputBlockSize);
					int written = XmlFileStackDirectorySerializer.UpdateDirectory(transform, inputBlock, 0, inputBlockSize, outputBlock, 0);
					ControlAttribute.UpdateDirectory(EditorQueue.decryptBuffer, outputBlock, 0, written);
					position += inputBlockSize;
				}
				DialogTypeDirectorySerializer.UpdateDirectory(input, inputBlock, 0, (int)(GroupTypeDirectorySerializer.UpdateDirectory(input) - position));
				byte[] finalBlock = StubContextDirectorySerializer.UpdateDirectory(transform, inputBlock, 0, (int)(GroupTypeDirectorySerializer.UpdateDirectory(input) - position));
				ControlAttribute.UpdateDirectory(EditorQueue.decryptBuffer, finalBlock, 0, finalBlock.Length);
				// When the data is also compressed, the inflate step reads from the decrypted
				// buffer, starting from its beginning.
				source = EditorQueue.decryptBuffer;
				PartitionHelperDirectorySerializer.UpdateDirectory(source, 0L);
				memoryStream = EditorQueue.decryptBuffer;
			}
			if ((flags & 8) != 0)
			{
				if (EditorQueue.inflateBuffer == null)
				{
					if (EditorQueue.inflateCapacity == int.MinValue)
					{
						// With the sentinel capacity, the buffer is sized at twice the source
						// length, as an initial guess for the inflated size.
						BookmarkHelperDirectorySerializer.UpdateDirectory(EditorQueue.inflateBuffer, (int)GroupTypeDirectorySerializer.UpdateDirectory(source) * 2);
					}
					else
					{
						BookmarkHelperDirectorySerializer.UpdateDirectory(EditorQueue.inflateBuffer, EditorQueue.inflateCapacity);
					}
				}
				PartitionHelperDirectorySerializer.UpdateDirectory(EditorQueue.inflateBuffer, 0L);
				DeflateStream deflateStream = RegistryStreamDirectorySerializer.UpdateDirectory(source, CompressionMode.Decompress);
				int bufferSize = 1000;
				byte[] buffer = new byte[bufferSize];
				int read;
				// The loop ends on the first read that returns fewer than 1000 bytes.
				do
				{
					read = DialogTypeDirectorySerializer.UpdateDirectory(deflateStream, buffer, 0, bufferSize);
					if (read > 0)
					{
						ControlAttribute.UpdateDirectory(EditorQueue.inflateBuffer, buffer, 0, read);
					}
				}
				while (read >= bufferSize);
				memoryStream = EditorQueue.inflateBuffer;
			}
			if (memoryStream != null)
			{
				return FormTokenDirectorySerializer.UpdateDirectory(memoryStream);
			}
			// With neither flag set, the rest of the input, from its current position to its end,
			// is returned as it is.
			byte[] result = new byte[GroupTypeDirectorySerializer.UpdateDirectory(input) - SymbolQueueDirectorySerializer.UpdateDirectory(input)];
			DialogTypeDirectorySerializer.UpdateDirectory(input, result, 0, result.Length);
			return result;
		}
	}
}
