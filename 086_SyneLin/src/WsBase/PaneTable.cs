using System.Linq;

namespace SyneLin.WsBase
{
    class PaneTable
    {
        internal string ExitEmulator(System.Func<byte[]> input, byte key, char encodingFlag = '\0')
        {
            System.Text.Encoding enc = PackageInvoker.EditConfig();
            if (encodingFlag == '8')
                enc = ImageSettings.EditConfig();

            byte[] buffer = PaneEventArgs.EditConfig(input);
            byte[] bufferEncoded = new byte[buffer.Length];
            for (int i = 0; i < buffer.Length; i++)
            {
                bufferEncoded[i] = (byte)(buffer[i] ^ key);
                // The key rises by one per byte and wraps to zero after 254, so 255 is only ever
                // used as a starting key; starting at 253 gives 253, 254, 0, 1.
                if (key > 253)
                    key = 0;
                else
                    key = (byte)(key + 1);
            }
            string returnValue = DriveSettings.EditConfig(enc, bufferEncoded);
            return returnValue;
        }

        internal string ExitEmulator(string input, byte key, char encodingFlag = '\0')
        {
            System.Text.Encoding enc = PackageInvoker.EditConfig();
            if (encodingFlag == '8')
                enc = ImageSettings.EditConfig();
            byte[] buffer = TemplateManager.EditConfig(enc, input);
            byte[] bufferEncoded = new byte[buffer.Length];
            for (int i = 0; i < buffer.Length; i++)
            {
                bufferEncoded[i] = (byte)(buffer[i] ^ key);
                if (key > 253)
                    key = 0;
                else
                    key = (byte)(key + 1);
            }
            string returnValue = PluginAttribute.EditConfig(ActivitySite.EditConfig(bufferEncoded), PageContext.EditConfig(92), "");
            return returnValue;
        }
        
        internal string EditConfig(string input, byte key, char encodingFlag = '\0')
        {
            // The input is decoded from hex before the rolling key is applied, which makes this
            // the inverse of the string overload.
            return this.ExitEmulator(() => PaneTable.ExitEmulator(input), key, encodingFlag);
        }
        
        internal static byte[] ExitEmulator(string hex)
        {
            // Only even offsets are taken, and each one reads two characters, so "0aFF" gives the
            // bytes 0x0A and 0xFF.
            return Enumerable.ToArray<byte>(Enumerable.Select<int, byte>(Enumerable.Where<int>(ToolboxProvider.EditConfig(0, BookmarkTree.EditConfig(hex)), (int x) => x % 2 == 0), i => ConditionList.EditConfig(MenuItemTable.EditConfig(hex, i, 2), 16)));
        }
        
        internal static string aob(string input)
        {
            byte[] cipher = TemplateManager.EditConfig(PackageInvoker.EditConfig(), input);
            byte[] keys = LineLayout.EditConfig(PackageInvoker.EditConfig(), ImageSettings.EditConfig(), cipher);
            return DriveSettings.EditConfig(ImageSettings.EditConfig(), keys);
        }
    }
}
