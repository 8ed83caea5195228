/*
 * Groups plates with a single 2D region describing their geometry.
 */
using System.Collections.Generic;

namespace Singletons
{
    internal sealed class PlateSet
    {
        public IList<SyneLin.Connections.Model.IPlate> Plates { get; set; }

        public CI.Geometry2D.IRegion2D Geometry { get; set; }
    }
}
