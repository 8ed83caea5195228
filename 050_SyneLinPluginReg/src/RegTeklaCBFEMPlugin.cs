namespace SyneLin.PluginReg
{
    /// <summary>
    /// Registers the plug-in variant of the Tekla Structures link (-TEKLAPLUGIN), one assembly a
    /// version, as the Revit and Advance Steel plug-ins are named.
    /// </summary>
    internal class RegTeklaCBFEMPlugin : RegTekla
    {
        internal RegTeklaCBFEMPlugin(string version)
        {
            this.teklaLinkName = string.Format("PrideZa.TeklaPlugin{0}.dll", version);
        }

        internal static new int RegisterTekla(string version, string cadPath, LinkInstallerIntegration integration)
        {
            return new RegTeklaCBFEMPlugin(version).Register(version, cadPath, integration);
        }
    }
}
