namespace SyneLin.PluginReg
{
    /// <summary>
    /// Registers the Tekla Structures link of the newer versions, one assembly a version.
    /// </summary>
    internal class RegTeklaCBFEM : RegTekla
    {
        internal RegTeklaCBFEM(string version)
        {
            this.teklaLinkName = string.Format("SyneLin.TeklaCBFEM{0}.dll", version);
        }

        internal static new int RegisterTekla(string version, string cadPath, LinkInstallerIntegration integration)
        {
            return new RegTeklaCBFEM(version).Register(version, cadPath, integration);
        }
    }
}
