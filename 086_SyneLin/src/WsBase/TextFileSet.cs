namespace SyneLin.WsBase
{
    internal class TextFileSet
    {
        static byte[] entropy = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, };
        
        internal static string ExitEmulator(string input)
        {
            // A null input gives null back, while the reverse method turns null or failure into an
            // empty string, so a round trip does not keep null.
            return input == null ? null : ServerToken.EditConfig(EmulatorStream.EditConfig(TemplateManager.EditConfig(PackageInvoker.EditConfig(), input), TextFileSet.entropy, System.Security.Cryptography.DataProtectionScope.CurrentUser));
        }

        internal static string EditConfig(string input)
        {
            if (MethodProvider.EditConfig(input))
                return System.String.Empty;
            try
            {
                byte[] fromEncrypt = ProjectOptions.EditConfig(input);
                byte[] decrypted = BitmapContext.EditConfig(fromEncrypt, TextFileSet.entropy, System.Security.Cryptography.DataProtectionScope.CurrentUser);
                return DriveSettings.EditConfig(PackageInvoker.EditConfig(), decrypted);
            }
            catch 
            {
                return System.String.Empty;
            }
        }
    }
}
