/*
 * Holds a polyline color that defaults to green with alpha (byte)(0.59f * 255) = 150.
 */
using System.Windows.Media;

namespace GALVENO.Presenter.Polyline
{
    public class PolylineObjectViewSetup : IPolylineViewSetup
    {
        public PolylineObjectViewSetup()
        {
            Color = Color.FromArgb((byte)(0.59f * 255), 0x00, 0x5a, 0x0a);
        }

        public virtual Color Color { get; set; }
    }
}
