using SyneLin.Common;

namespace SyneLin.WsBase.DataProvider
{
    /// <summary>A project data service: creates the project's data in a directory from its default data.</summary>
    [WsServiceInterface]
    public interface IWsDataProviderBase<D> where D : class
    {
        [WsServiceMethod]
        D CreateProject(string path, D _default);
    }
}
