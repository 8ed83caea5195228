using SyneLin.Common;
using SyneLin.WsLib;

namespace SyneLin.WsBase.DataProvider
{
    /// <summary>
    /// A project data service that keeps its project in the project storage: creates or opens it
    /// there with the storage's token, and saves it (under a new description).
    /// </summary>
    [WsServiceInterface]
    public interface ICloudStorage<D> where D : class
    {
        [WsServiceMethod]
        D CreateInStorage(byte[] token, D defaultProjData);

        [WsServiceMethod]
        D OpenFormStorage(byte[] token, StringParam projId);

        [WsServiceMethod]
        StringParam SaveToStorage(D data = null);

        [WsServiceMethod]
        StringParam SaveAsToStorage(StringParam projDescription, D data = null);
    }
}
