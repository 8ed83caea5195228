/*
 * Exposes commands for line, arc and parabola geometry (the parabola command is read-only) and the
 * chosen segment type.
 */
using System.Windows.Input;

using CI.Geometry3D;

namespace GALVENO.JanetViewModel
{
    public interface IGeometryJanetViewModel
    {
        ICommand ExecuteLineCommand { get; set; }

        ICommand ExecuteArcCommand { get; set; }

        ICommand ExecuteParabolaCommand { get; }

        SegmentType GeometrySegmentType { get; set; }
    }
}
