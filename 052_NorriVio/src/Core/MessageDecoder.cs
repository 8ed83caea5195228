// Stands in for the program's decoder of the licence messages' hidden text, which is in no file:
// this one decodes nothing. It gives back the hidden bytes as they are, as "#" and then hex, the way
// a missing string table gives back its key.
using System;
using System.Text;

namespace Core
{
	internal class MessageDecoder
	{
		/// <summary>
		/// The hidden text's bytes as "#" and hex ("#" where its source gives none). The key and the
		/// encoding flag are what the decoder would read them with; nothing is decoded.
		/// </summary>
		internal string Decode(Func<byte[]> source, int key, char encodingFlag)
		{
			var text = new StringBuilder("#");
			foreach (byte b in source() ?? new byte[0])
			{
				text.Append(b.ToString("x2"));
			}

			return text.ToString();
		}
	}
}
