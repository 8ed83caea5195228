/*
 * Exposes a point's X, Y and Z coordinates as settable doubles.
 */
namespace GALVENO.JanetViewModel
{
    public interface IPointJanetViewModel
    {
        double CoordinateX { get; set; }

        double CoordinateY { get; set; }

        double CoordinateZ { get; set; }
    }
}
