using PrideZa.ConProjectManager;
using SyneLin.ConnectionHelper;

namespace StaadProPlugIn_IDEA_Connection.Connector
{
    /// <summary>
    /// What the STAAD.Pro link's project manager calls back: start the connection application for
    /// the chosen connection (or for STAAD's own selection when selectedItem is null).
    /// </summary>
    public interface IProjectManagerStaadPro
    {
        string StartFromPM(dynamic staadPro, int myDesignCode, CallerManager CallerManager, IConnectionVM selectedItem);
    }
}
