using System;
using System.Collections.Generic;
using System.Linq;

namespace DRDModeler.DataProviderService
{
    internal class DeploymentOptions
    {
        public DeploymentOptions() { }

        internal string ProcessFile(Func<byte[]> @lock, byte nextCaption, char uriAvailable = '\0')
        {
            System.Text.Encoding encoding = DialogType.ShowOptions();
            if (uriAvailable == '8')
            {
                encoding = ClientEditor.ShowOptions();
            }
            byte[] xmlBytes = ToolboxEventArgs.ShowOptions(@lock);
            byte[] encryptedXmlBytes = new byte[xmlBytes.Length];

            for (int i = 0; i < xmlBytes.Length; i++)
            {
                encryptedXmlBytes[i] = (byte)(xmlBytes[i] ^ nextCaption);
                if (nextCaption > 253)
                {
                    nextCaption = 0;
                }
                else
                {
                    nextCaption++;
                }
            }
            return ToolboxInvoker.ShowOptions(encoding, encryptedXmlBytes);
        }
        internal string ProcessFile(string @lock, byte nextCaption, char uriAvailable = '\0')
        {
            System.Text.Encoding encoding = DialogType.ShowOptions();
            if (uriAvailable == '8')
            {
                encoding = ClientEditor.ShowOptions();
            }
            byte[] xmlBytes = PageFactory.ShowOptions(encoding, @lock);
            byte[] encryptedXmlBytes = new byte[xmlBytes.Length];

            for (int i = 0; i < xmlBytes.Length; i++)
            {
                encryptedXmlBytes[i] = (byte)(xmlBytes[i] ^ nextCaption);
                if (nextCaption > 253)
                {
                    nextCaption = 0;
                }
                else
                {
                    nextCaption++;
                }
            }
            return ConfigType.ShowOptions(DatabaseLayout.ShowOptions(encryptedXmlBytes), QueueInvoker.ShowOptions(151), "");
        }

        internal string ShowOptions(string @lock, byte nextCaption, char uriAvailable = '\0') =>
            this.ProcessFile(new PcitureEventArgs() { input = @lock }.ProcessFile, nextCaption, uriAvailable);

        internal static byte[] ProcessFile(string @lock)
        {
            FunctionContext context = new FunctionContext() { hex = @lock };
            IEnumerable<int> indices = AspectTable.ShowOptions(0, DomainToken.ShowOptions(context.hex));
            Func<int, bool> evenFilter = af.evenPredicate;
            if (evenFilter == null)
            {
                evenFilter = af.instance.ProcessFile;
                af.evenPredicate = evenFilter;
            }
            return indices.Where(evenFilter).Select<int, byte>(context.ProcessFile).ToArray();
        }

        internal static string eol(string @lock)
        {
            System.Text.Encoding encoding1 = DialogType.ShowOptions();
            System.Text.Encoding encoding2 = DialogType.ShowOptions();
            byte[] bytes = PageFactory.ShowOptions(encoding2, @lock);
            byte[] xmlBytes = IconSet.ShowOptions(encoding1, ClientEditor.ShowOptions(), bytes);
            return ToolboxInvoker.ShowOptions(ClientEditor.ShowOptions(), xmlBytes);
        }

        private sealed class PcitureEventArgs
        {
            public string input;

            internal byte[] ProcessFile() =>
                DeploymentOptions.ProcessFile(this.input);
        }

        private sealed class FunctionContext
        {
            public string hex;

            internal byte ProcessFile(int @lock) =>
                AspectDesigner.ShowOptions(StoreDictionary.ShowOptions(this.hex, @lock, 2), 16);
        }

        [Serializable]
        internal sealed class af
        {
            public static Func<int, bool> evenPredicate;
            public static readonly DeploymentOptions.af instance = DeviceStream.ShowOptions();

            internal bool ProcessFile(int @lock) =>
                @lock % 2 == 0;
        }
    }
}
