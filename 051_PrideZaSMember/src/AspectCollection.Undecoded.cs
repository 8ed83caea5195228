// Stands in for 051's AspectCollection, the part's decoder of the hidden strings that its code keeps
// inline as byte arrays (with a key byte), which is not in the tree: this one decodes nothing. As
// 086's PaneTable.Undecoded does, it gives back the hidden bytes as they are, "#" and then hex.
using System;
using System.Text;

namespace PrideZa.SMember
{
	internal sealed class AspectCollection
	{
		/// <summary>
		/// The hidden text's bytes as "#" and hex. The key and the encoding flag are what the
		/// decoder would read them with; they are not used, as nothing is decoded.
		/// </summary>
		internal string UpdateDirectory(Func<byte[]> input, byte key, char encodingFlag = '\0')
		{
			StringBuilder text = new StringBuilder("#");
			foreach (byte b in input())
			{
				text.Append(b.ToString("x2"));
			}

			return text.ToString();
		}
	}
}
