/*
 * Converts strings to and from hex text with a byte-wise XOR whose key rises by one per byte. The
 * bytes are UTF-16, or UTF-8 when param is '8'. Encrypt returns uppercase hex with no separators;
 * Decrypt(string) parses it back and applies the same key sequence.
 */
using System;
using System.Linq;
using System.Text;

namespace SyneLin.LTools
{
	internal class StringEncoder
	{
		internal string Decrypt(Func<byte[]> input, byte key, char param = '\0')
		{
			Encoding encoding = Encoding.Unicode;
			if (param == '8')
			{
				encoding = Encoding.UTF8;
			}
			byte[] array = input();
			byte[] array2 = new byte[array.Length];
			for (int i = 0; i < array.Length; i++)
			{
				array2[i] = (byte)(array[i] ^ key);
				// Starting at 253, the key runs 253, 254, 0, 1, so 255 is used only as a starting
				// key.
				if (key > 253)
				{
					key = 0;
				}
				else
				{
					key++;
				}
			}
			return encoding.GetString(array2);
		}

		internal string Encrypt(string input, byte key, char param = '\0')
		{
			Encoding encoding = Encoding.Unicode;
			if (param == '8')
			{
				encoding = Encoding.UTF8;
			}
			byte[] bytes = encoding.GetBytes(input);
			byte[] array = new byte[bytes.Length];
			for (int i = 0; i < bytes.Length; i++)
			{
				array[i] = (byte)(bytes[i] ^ key);
				if (key > 253)
				{
					key = 0;
				}
				else
				{
					key++;
				}
			}
			return BitConverter.ToString(array).Replace("-", "");
		}

		internal string Decrypt(string input, byte key, char param = '\0')
		{
			return Decrypt(() => StringToByteArray(input), key, param);
		}

		internal static byte[] StringToByteArray(string hex)
		{
			return (from x in Enumerable.Range(0, hex.Length)
				where x % 2 == 0
				select Convert.ToByte(hex.Substring(x, 2), 16)).ToArray();
		}

		internal static string UnicodeToUTF8(string str)
		{
			byte[] bytes = Encoding.Unicode.GetBytes(str);
			byte[] bytes2 = Encoding.Convert(Encoding.Unicode, Encoding.UTF8, bytes);
			return Encoding.UTF8.GetString(bytes2);
		}
	}
}
