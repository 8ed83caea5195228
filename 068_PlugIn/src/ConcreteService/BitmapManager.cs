/*
 * Turns a stream from an embedded payload into a byte array. After a small header, a flag byte
 * selects optional DES decryption and optional deflate decompression, applied in that order; with
 * neither, the remaining bytes are returned as they are. Decrypted and inflated data go into two
 * static MemoryStreams that are reused across calls. EnableSymbol runs the work under one lock.
 * IncreaseMenuItem is the entry point, and it retries without the lock if the locked call throws.
 */
using System;
using System.Reflection;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;


namespace PlugIn.ConcreteService {
	class BitmapManager {
		
		/// <summary>
		/// Lock taken by EnableSymbol so that two callers do not write into the shared static
		/// buffers at the same time.
		/// </summary>
		static readonly object syncRoot=new object();
		/// <summary>
		/// Shared output buffers created empty by the static constructor; each decrypt or inflate
		/// pass rewinds its buffer to position 0 before writing.
		/// </summary>
		static MemoryStream decryptBuffer=null;
		static MemoryStream inflateBuffer=null;
		/// <summary>
		/// Sentinel values meaning that no preset capacity was given for the buffers.
		/// </summary>
		static int decryptCapacity=int.MaxValue;
		static int inflateCapacity=int.MinValue;
		static byte reservedByte;
		static BitmapManager() {
			
			decryptBuffer=new System.IO.MemoryStream(0);
			inflateBuffer=new System.IO.MemoryStream(0);
		}

		public BitmapManager() {
		}

		/// <summary>
		/// Returns the name of calling assembly without version.
		/// </summary>
		/// <returns></returns>
		static string GetAssemblyName(Assembly assembly) {
			string name=assembly.FullName;
			//cut version
			int comma=name.IndexOf(',');
			if(comma>= 0) {
 name=name.Substring(0, comma);
}

			return name;
		}

		/// <summary>
		/// Gets client public key ansii coded in byte array
		/// </summary>
		/// <param name="assembly"></param>
		/// <returns>null if no token</returns>
		static byte[] GetPublicKeyToken(Assembly assembly) {
			try {
				string name=assembly.FullName;
				// The label is looked up in either casing; a name without it yields null.
				int index=name.IndexOf("PublicKeyToken=");
				if(index< 0) {
 index=name.IndexOf("publickeytoken=");
}

				if(index< 0) {
 return null;
}

				// Skips the 15 characters of the label, so index points at the first token
				// character; a value starting with 'n' (null) means there is no token.
				index+=15;
				if(name[index]== 'n'||name[index]== 'N') {
 return null;
}

				// The token is 16 hex characters, or 8 bytes; on a little-endian machine the
				// reverse puts the bytes in text order, so "0011223344556677" gives 00, 11, … 77.
				string token=name.Substring(index, 16);
				long value=long.Parse(token, System.Globalization.NumberStyles.HexNumber);
				byte[] bytes=System.BitConverter.GetBytes(value);
				Array.Reverse(bytes);

				return bytes;
			}
			catch {}
			return null;
		}

		internal static byte[] EnableSymbol(Stream stream) {
			
			lock(syncRoot) {
				return CloneDevice(97, stream);
			}
		}

		/// <summary>
		/// Any exception from the locked path leads to a second, unlocked attempt that reads the
		/// same stream from its current position.
		/// </summary>
		internal static byte[] IncreaseMenuItem(long requestedType, Stream stream) {
			try {
				return EnableSymbol(stream);
			}
			catch {
				return CloneDevice(97, stream);
			}
		}

		internal static byte[] CloneDevice(long requestedType, object data) {
#pragma warning disable IDE0019 // Use pattern matching
			// Any input that is not a Stream gives null here.
			Stream input=data as Stream;
#pragma warning restore IDE0019 // Use pattern matching
			Stream stream=input;
			MemoryStream result=null;
#pragma warning disable CS0219 // The variable is assigned but its value is never used
			int skipped;
#pragma warning restore CS0219 // The variable is assigned but its value is never used
			// Three header bytes are skipped; the fourth byte holds the flags.
			for(skipped=1; skipped< 4; skipped++) {
 input.ReadByte();
}

			ushort flags=(ushort)input.ReadByte();
			// The flags are bit-inverted, so a cleared bit in the stored byte turns a step on. For
			// example, stored 0xF5 becomes 0xFF0A, which has bits 2 and 8 set, so the data is both
			// decrypted and inflated. End of stream (-1) inverts to 0, so no step runs.
			flags=(ushort)~flags;
			if((flags&2)!=0) {
				DESCryptoServiceProvider des=new DESCryptoServiceProvider();
				byte[] iv=new byte[8];
				// An 8-byte IV and then an 8-byte key follow the flag byte, which matches the DES
				// block and key size.
				input.Read(iv, 0, 8);
				des.IV=iv;
				byte[] key=new byte[8];
				input.Read(key, 0, 8);
				// if there is 0 then Key of DES provider will be initialized with actual plugin client public key

				bool useTokenKey=true;
				foreach(byte value in key)
					if(value!=0) {
						useTokenKey=false;
						break;
					}

				if(useTokenKey) {
					key=GetPublicKeyToken(Assembly.GetExecutingAssembly());
				}
				des.Key=key;

				if(decryptBuffer == null) {
					if(decryptCapacity==int.MaxValue) {
						decryptBuffer.Capacity=(int)input.Length;
					}
					else {
 decryptBuffer.Capacity=decryptCapacity;
}
				}
				// Writing starts again at the beginning of the reused buffer.
				decryptBuffer.Position=0;

				ICryptoTransform decryptor=des.CreateDecryptor();
				int blockSize=decryptor.InputBlockSize;
				_=decryptor.OutputBlockSize;
				byte[] outputBlock=new byte[decryptor.OutputBlockSize];
				byte[] inputBlock=new byte[decryptor.InputBlockSize];
				// Whole blocks are decrypted while more than one block remains, so the last block
				// always goes to TransformFinalBlock, which removes the padding. For example, with
				// position 20 and length 44, the blocks at 20 and 28 pass through the loop and
				// bytes 36 to 43 are finalised.
				int position=(int)input.Position;
				int written;
				while(position+blockSize<input.Length) {
					input.Read(inputBlock, 0, blockSize);
					written=decryptor.TransformBlock(inputBlock, 0, blockSize, outputBlock, 0);
					decryptBuffer.Write(outputBlock, 0, written);

					position+=blockSize;
				}

				input.Read(inputBlock, 0, (int)(input.Length-position));
				byte[] finalBlock=decryptor.TransformFinalBlock(inputBlock, 0, (int)(input.Length-position));
				decryptBuffer.Write(finalBlock, 0, finalBlock.Length);
				// Points the inflate step at the decrypted bytes instead of the raw input.
				stream=decryptBuffer;
				stream.Position=0;
				result=decryptBuffer;
			}

			if((flags&8)!=0) {
				if(inflateBuffer == null) {
					if(inflateCapacity==int.MinValue) {
 inflateBuffer.Capacity=(int)stream.Length*2;
}
					else {
 inflateBuffer.Capacity=inflateCapacity;
}
				}
				inflateBuffer.Position=0;
				// Decompresses either the original input or the decrypted buffer, depending on
				// whether decryption ran.
				DeflateStream inflater=new DeflateStream(stream, CompressionMode.Decompress);
				int bufferSize=1000;
				byte[] buffer=new byte[bufferSize];
				int read;
				// The loop stops once a read returns fewer than 1000 bytes; reads of 1000, 1000
				// and 340 end after the third.
				do {
					read=inflater.Read(buffer, 0, bufferSize);
					if(read>0) {
 inflateBuffer.Write(buffer, 0, read);
}
				}
				while(read>=bufferSize);

				result=inflateBuffer;
			}

			// When both steps ran, the inflated data is the result.
			if(result != null) {
				return result.ToArray();
			}
			// When neither step was selected, the bytes after the header are returned unchanged.
			byte[] rest=new byte[input.Length-input.Position];
			input.Read(rest, 0, rest.Length);
			return (rest);
		}
	} // BitmapManager
} // PlugIn.ConcreteService
