using System.Security.Cryptography;

namespace DRDModeler.DataProviderService
{
    internal class DeploymentCollection
    {
        private static byte[] @lock;
        public DeploymentCollection() { }

        internal static string ProcessFile(string @lock) =>
            @lock == null ? null : ActivityStack.ShowOptions(Outline.ShowOptions(PageFactory.ShowOptions(DialogType.ShowOptions(), @lock),
                DeploymentCollection.@lock, DataProtectionScope.CurrentUser));

        internal static string ShowOptions(string @lock)
        {
            if (DeploymentType.ShowOptions(@lock))
                return string.Empty;

            try
            {
                byte[] encryptedxmlString = AddinInfo.ShowOptions(ToolbarSite.ShowOptions(@lock), DeploymentCollection.@lock,
                    DataProtectionScope.CurrentUser);
                return ToolboxInvoker.ShowOptions(DialogType.ShowOptions(), encryptedxmlString);
            }
            catch
            {
                return string.Empty;
            }
        }
    }
}
