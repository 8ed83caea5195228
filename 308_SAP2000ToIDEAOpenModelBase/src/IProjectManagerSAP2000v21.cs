using PrideZa.ConProjectManager;
using SyneLin.ConnectionHelper;

namespace SAP2000ToIDEAOpenModelBase
{
    /// <summary>
    /// What the SAP2000 v21 link's project manager calls back: export the chosen connection (or
    /// SAP2000's own selection when connectionVM is null) and start the connection application on
    /// it; the connection file's name is returned.
    /// </summary>
    public interface IProjectManagerSAP2000v21
    {
        string StartFromPM(ref SAP2000v1.cSapModel sapModel, int myDesignCode, bool updateAndAnalyse, string ideaProjExt, CallerManager CallerManager, IConnectionVM connectionVM);
    }
}
