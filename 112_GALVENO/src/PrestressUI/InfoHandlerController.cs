using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace GALVENO.PrestressUI
{
    class DomainProvider
    {
        public DomainProvider()
        {

        }

        #region obfuscator
        internal string DecodeBytes(Func<byte[]> source, byte key, char encodingMode = '\0')
        {
            Encoding encoding = DomainTree.InsertFunction();
            if (encodingMode == '8')
                encoding = ImageEventArgs.InsertFunction();
            byte[] bytes = SolutionTable.InsertFunction(source);
            byte[] outputBytes = new byte[bytes.Length];
            for (int i = 0; i < bytes.Length; i++)
            {
                outputBytes[i] = (byte)(bytes[i] ^ key);
                if (key <= 253)
                    key++;
                else
                    key = 0;
            }
            return AspectConverter.InsertFunction(encoding, outputBytes);
        }

        internal string EncodeString(string text, byte key, char encodingMode = '\0')
        {
            Encoding encoding = DomainTree.InsertFunction();
            if (encodingMode == '8')
                encoding = ImageEventArgs.InsertFunction();
            byte[] bytes = StreamContext.InsertFunction(encoding, text);
            byte[] outputBytes = new byte[bytes.Length];
            for (int i = 0; i < bytes.Length; i++)
            {
                outputBytes[i] = (byte)(bytes[i] ^ key);
                if (key <= 253)
                    key++;
                else
                    key = 0;
            }
            return DiskStack.InsertFunction(FormContext.InsertFunction(outputBytes), ContextQueue.InsertFunction(154), "");
        }

        internal string DecodeHex(string hex, byte key, char encodingMode = '\0')
        {
            return DecodeBytes(() => HexToBytes(hex), key, encodingMode);
        }

        internal static byte[] HexToBytes(string hex)
        {
            IEnumerable<int> indices = StreamDictionary.InsertFunction(0, DiskConverter.InsertFunction(hex));
            return indices.Where(index => index % 2 == 0).Select(index => PcitureSet.InsertFunction(BookmarkLayout.InsertFunction(hex, index, 2), 16)).ToArray();
        }

        internal static string ConvertToUtf8(string text)
        {
            byte[] bytes = StreamContext.InsertFunction(DomainTree.InsertFunction(), text);
            byte[] converted = ActionSite.InsertFunction(DomainTree.InsertFunction(), ImageEventArgs.InsertFunction(), bytes);
            return AspectConverter.InsertFunction(ImageEventArgs.InsertFunction(), converted);
        }
        #endregion
    }

    sealed class ActionLayout
    {
        protected internal static readonly ActionLayout dataList;
    }

    sealed class ActionSite
    {
        internal static readonly ActionSite dataList;
    }

    sealed class ActionType
    {
        internal static readonly ActionType dataList;
    }

    sealed class ActivatorAttribute
    {
        internal static readonly ActivatorAttribute dataList;
    }

    sealed class ActivatorLoader
    {
        internal static readonly ActivatorLoader dataList;
    }
}
