using CI.Geometry2D;
using System.Windows.Media;

namespace PrideZa.ConnectionCheck.GeometricCalculations.ShearForceEccentricity
{
    /// <summary>
    /// One flattened polyline the <see cref="SceneItemsHelper"/> keeps, with the colour and line
    /// thickness it is drawn with.
    /// </summary>
    class SceneHelperItem
    {
        public SceneHelperItem(IPolyLine2D polyLine, Color color, double thickness)
        {
            PolyLine = polyLine;
            Color = color;
            Thickness = thickness;
        }

        public IPolyLine2D PolyLine { get; }

        public Color Color { get; }

        public double Thickness { get; }
    }
}
