/*
 * Exposes the path of the currently open project and a view-loaded notification.
 */
namespace SyneLin.WsBase
{
    public interface IMainRegionControler
    {
        string CurrentProjectFilePath { get; set; }

        void OnViewLoaded();
    }
}
