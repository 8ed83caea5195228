// Stands in for 086's PaneTable (PaneTable.cs, kept out), the program's decoder of its hidden
// strings: this one decodes nothing. It gives back the hidden bytes as they are, as "#" and then
// hex, the way a missing string table gives back its key.
using System;
using System.Text;

namespace SyneLin.WsBase
{
    class PaneTable
    {
        /// <summary>
        /// The hidden text's bytes as "#" and hex. The key and the encoding flag are what the
        /// decoder would read them with; they are not used, as nothing is decoded.
        /// </summary>
        internal string ExitEmulator(Func<byte[]> input, byte key, char encodingFlag = '\0')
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
