/*
 * Reads an embedded resource stream whose header flags say whether the payload is DES-encrypted,
 * deflate-compressed, both, or neither, and returns the decoded bytes. ReadResourceCore decrypts
 * first and then inflates the result, staging each stage in one of two static MemoryStreams.
 * Because these buffers are shared by every call, ReadResource takes a static lock around the
 * work.
 */
using System;
using System.Reflection;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;

namespace SyneLin.WsBaseCore
{
	/// <summary>
	/// Reads embedded resources that may be encrypted and/or compressed.
	/// </summary>
	internal class ResourceReader
	{
		static readonly object syncRoot;
		static readonly int decryptCapacity = int.MaxValue;
		static readonly int inflateCapacity = int.MinValue;
		/// <summary>
		/// Reused for every decryption. It is cleared before each use, and the result is copied out
		/// with ToArray.
		/// </summary>
		static readonly MemoryStream decryptBuffer = null;  
		static readonly MemoryStream inflateBuffer = null;
		static ResourceReader()
		{
			decryptBuffer = new MemoryStream(0);
			inflateBuffer = new MemoryStream(0);
            syncRoot = new object();
		}
		public ResourceReader()
		{
		}
		static private string GetAssemblyName (Assembly assembly)
		{
			string name = assembly.FullName;
			int id = name.IndexOf(',');
			if (id >= 0)
			{
				name = name.Substring (0, id);
			}
			return name;
		}
	
		/// <summary>
		/// Returns the token as eight bytes, or null when the name has no token, the token is
		/// "null", or parsing fails.
		/// </summary>
		static private byte[] GetPublicKeyToken(Assembly assembly)
		{
			try
			{
				string name = assembly.FullName;
				int id =  name.IndexOf ("PublicKeyToken=");
				if (id < 0)
				{
					id = name.IndexOf ("publickeytoken=");
				}
				if (id < 0)
				{
					return null;
				}
                
                id += 15;	// Skip the "PublicKeyToken=" string

				if (name[id] == 'n' || name[id] == 'N')
				{
					// Strong names not being used, return null
					return null;
				}
				// Length of the key is 16 hexidecimal numbers
				string key = name.Substring (id, 16);
				// The text "0102030405060708" parses to a long. After GetBytes and Array.Reverse,
				// the bytes come out in written order: 01, 02, and so on up to 08.
				long token = long.Parse (key, System.Globalization.NumberStyles.HexNumber);

				byte[] bytes =  BitConverter.GetBytes (token);
				Array.Reverse (bytes);
				return bytes;
			}
			catch
			{
			}
			return null;
		} 

		static internal byte[] ReadResource(Stream resource)
		{
			byte[] result = null;
			// Serializes callers, since both static buffers are overwritten by every call.
			lock(syncRoot)
			{
				result = ReadResourceCore(97, resource);
			}
			return result;
		}
		static internal byte[] ReadResourceSafe(long seed, Stream resource)
		{
			try
			{
				return ReadResource (resource);
			}
			catch
			{
				return ReadResourceCore (97, resource);  // try it the other way on an exception
			}
		}
		static internal byte[] ReadResourceCore(long seed, object resource) 
		{
			Stream source = resource as Stream;
            Stream stream = source;
			MemoryStream handler = null;
			// Three header bytes are skipped. The fourth header byte, read next, holds the flags.
			for (int i = 1; i < 4; i++)
			{
				source.ReadByte ();  //skip the header bytes
			}
			ushort cur = (ushort) source.ReadByte ();
			// The flags are stored complemented, so bit 0x2 marks DES encryption and bit 0x8 marks
			// deflate compression.
			cur = (ushort) (~cur);
            
            if ((cur & 0x2) != 0)
            {
				DESCryptoServiceProvider des = new DESCryptoServiceProvider ();
				byte[] iv = new byte[8];
				// The eight-byte IV comes first in the stream, followed by the eight-byte key.
				source.Read (iv, 0, 8);
                des.IV = iv;
				byte[] key = new byte[8];
				source.Read (key, 0, 8);
                bool emptyKey = true;
                foreach (byte b in key)
                {
                    if (b != 0)
                    {
                        emptyKey = false;
                        break;
                    }
                }
                // An all-zero key in the stream means the key is taken from the executing
                // assembly's public key token instead.
                if (emptyKey)           
					key = GetPublicKeyToken (Assembly.GetExecutingAssembly ());
				des.Key = key;

                if (decryptBuffer == null)
                {
                    if (ResourceReader.decryptCapacity == int.MaxValue)
                    {
                        decryptBuffer.Capacity = (int) source.Length;
                    }
                    else
                    {
                        decryptBuffer.Capacity = ResourceReader.decryptCapacity;
                    }
                }
                decryptBuffer.SetLength(0);
                decryptBuffer.Position = 0;
				ICryptoTransform decryptor = des.CreateDecryptor ();
				int inputSize = decryptor.InputBlockSize; 
				int length = decryptor.OutputBlockSize;
				byte[] output = new byte[length];
				byte[] input = new byte[decryptor.InputBlockSize];
				int block = (int) source.Position;
				// Only whole blocks that are not the last are transformed here. For example, with
				// 8-byte blocks, a position of 20 and a length of 44, blocks start at 20 and 28.
				// The remaining 8 bytes from 36 then go to TransformFinalBlock, which removes the
				// padding.
				while (block + inputSize < source.Length)
				{
					source.Read (input, 0, inputSize);
					int skip = decryptor.TransformBlock (input,0,inputSize,output,0);
					decryptBuffer.Write (output,0,skip);
					block += inputSize;
				}
				source.Read (input, 0, (int) (source.Length - block));
				byte[] last = decryptor.TransformFinalBlock (input, 0, (int) (source.Length - block));
				decryptBuffer.Write (last,0,last.Length);
				// Decompression, if flagged, then reads the decrypted bytes instead of the raw
				// source.
				stream = decryptBuffer;
				stream.Position = 0;
                handler = decryptBuffer;
            }

            if ((cur & 0x8) != 0) // compressed 
            {
				if (inflateBuffer == null)
				{
					if (ResourceReader.inflateCapacity == int.MinValue)
					{
						inflateBuffer.Capacity = (int) stream.Length*2;
					}
					else
					{
						inflateBuffer.Capacity = ResourceReader.inflateCapacity;
					}
				}
				inflateBuffer.SetLength(0);
				inflateBuffer.Position = 0;
				DeflateStream comp = new DeflateStream (stream, CompressionMode.Decompress);
				int blockSize = 1000;
				byte[] buffer = new byte[blockSize];
				int readCount;
				do
				{
					readCount = comp.Read (buffer, 0, blockSize);
					if (readCount > 0)
                    {
						inflateBuffer.Write (buffer, 0, readCount);
					}
				}
				while (readCount >= blockSize);
                handler = inflateBuffer;
			}
            // handler is the last buffer written, so a result that was both decrypted and inflated
            // returns the inflated bytes.
            if (handler != null)
			{
                return handler.ToArray();
			}
            else
            {
				// With neither flag set, the payload is returned as stored, minus the four header
				// bytes.
				byte[] remaining = new byte[source.Length - source.Position];
				source.Read (remaining, 0, remaining.Length);
				return remaining;
            }
		}
    }
}
