/*
 * Declares the factory for the drawing model. Each grid kind has a parameterless creator and an
 * overload that takes an existing block of that kind; horizon settings and snap setup are created
 * as ElementBase.
 */
using CI.Geometry3D;
using CI.DataModel;

namespace GALVENO.GADrawingEntities
{
    public interface IGADrawingModelFactory
    {
        RectangularGridBlock CreateRectangularGrid();

        CircularGridBlock CreateCircularGrid();

        FreeLineGrid CreateFreeGrid();

        RectangularGridBlock CreateRectangularGrid(RectangularGridBlock rectangularGridBlock);

        CircularGridBlock CreateCircularGrid(CircularGridBlock circularGridBlock);

        FreeLineGrid CreateFreeGrid(FreeLineGrid freeLineGrid);

        ElementBase CreateHorizonSettings();

        ElementBase CreateSnapSetup();
    }
}
