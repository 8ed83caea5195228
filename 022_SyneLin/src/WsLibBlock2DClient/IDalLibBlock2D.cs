using SyneLin.WsLib;
using SyneLin.WsLibBlock2DService;
using System;

namespace SyneLin.WsLibBlock2DClient
{
    /// <summary>
    /// 2d user library data access interface
    /// </summary>
    public interface IDalLibBlock2D : IDalLibModel, IDisposable
    {
        /// <summary>
        /// Gets cross section geometry
        /// </summary>
        /// <param name="id">parameter to select geometry</param>
        /// <param name="callBack">callback action to return geometry data from this method</param>
        void Geometry(Guid id, Action<GeometryResult> callBack);
    }
}
