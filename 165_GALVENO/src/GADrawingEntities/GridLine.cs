using System.Windows.Media;
using CI.Geometry3D;

namespace GALVENO.GADrawingEntities
{
    /// <summary>
    /// One line of a grid: its geometry in the global system, its kind, label and how it is drawn.
    /// </summary>
    public class GridLine
    {
        public GridLine(IPolyLine3D gridGeometry)
        {
            GridGeometry = gridGeometry;
        }

        public IPolyLine3D GridGeometry { get; set; }

        public GridLineType TypeOfGridLine { get; set; }

        public string Label { get; set; }

        public LabelPosition Position { get; set; }

        public float LineThickness { get; set; } = 1.0f;

        public Color GridLineColor { get; set; } = Colors.Black;
    }
}
