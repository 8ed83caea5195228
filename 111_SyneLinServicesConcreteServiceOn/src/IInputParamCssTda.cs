/*
 * Declares read-write properties that bundle a 3D geometry item factory, a loading item factory
 * and service input parameters.
 */
using CI.Geometry3D;
using GALVENO.Services.Common;
using GALVENO.StructModel.Loading;

namespace SyneLin.Services.Concrete.ServiceOne
{
    public interface IInputParamCssTda
    {
        IGeomItemFactory3D GeomItemFactory { get; set; }

        ILoadingItemFactory LoadingItemFactory { get; set; }

        GALVENO.Services.Common.IServiceInputParam ServiceInputParam { get; set; }
    }
}
