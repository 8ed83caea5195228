/*
 * Extends the model builder with methods that create free, rectangular and circular grids as
 * ElementBase.
 */
using CI.DataModel;
using CI.Geometry3D;

namespace GALVENO.HandlerBase
{
    public interface IGridBuilder : IModelBuilder
    {
        ElementBase CreateFreeGrid();

        ElementBase CreateRectangularGrid();

        ElementBase CreateCircularGrid();
    }
}
