using System;
using System.Linq;
using System.Text;

namespace GALVENO.PrestressUI
{
	internal class BookmarkSerializer
	{
		private const int SevenBitCodePage = 20127;

		public BookmarkSerializer()
		{
		}

		internal string DecodeHex(string hex, byte key, char mode = '\0')
		{
			return this.Decode(() => { return HexToBytes(hex); }, key, mode);
		}

		internal string Decode(Func<byte[]> source, byte key, char mode = '\0')
		{

			Encoding encoding = System.Text.Encoding.UTF8;
			if (mode == '8')
			{
				// Mode '8' uses the 7-bit code page; the same mode must be passed to Encode and
				// Decode.
				encoding = Encoding.GetEncoding(SevenBitCodePage);
			}
			byte[] data1 = source();

			byte[] res = new byte[data1.Length];
			for (int i = 0; i < data1.Length; i++)
			{
				res[i] = (byte)(data1[i] ^ key);
				// The key steps 0..253 then 254 wraps to 0, so it cycles through 255 values and
				// never reaches 255; Encode must step identically or decoding drifts.
				if (key > 253)
				{
					key = 0;
				}
				else
				{
					key++;
				}

			}
			return (encoding.GetString(res));
		}

		internal string Encode(string text, byte key, char mode = '\0')
		{
			Encoding encoding = System.Text.Encoding.UTF8;
			if (mode == '8')
			{
				encoding = Encoding.GetEncoding(SevenBitCodePage);
			}
			byte[] data1 = encoding.GetBytes(text);

			byte[] res = new byte[data1.Length];
			for (int i = 0; i < data1.Length; i++)
			{
				res[i] = (byte)(data1[i] ^ key);
				if (key > 253)
				{
					key = 0;
				}
				else
				{
					key++;
				}
			}
			return BitConverter.ToString(res).Replace("-", "");
		}

		internal static byte[] HexToBytes(string hex)
		{
			// Reads pairs from even offsets; an odd length throws on the final single character.
			return Enumerable.Range(0, hex.Length).Where(x => x % 2 == 0).Select(x => Convert.ToByte(hex.Substring(x, 2), 16)).ToArray();
		}

		internal static string StripToSevenBit(string text)
		{
			Encoding sevenBit = Encoding.GetEncoding(SevenBitCodePage);
			byte[] data1 = Encoding.UTF8.GetBytes(text);
			// Characters outside 7 bits become the encoding's replacement character rather than
			// being dropped.
			byte[] data = Encoding.Convert(Encoding.UTF8, sevenBit, data1);
			return sevenBit.GetString(data);
		}
	}
}
