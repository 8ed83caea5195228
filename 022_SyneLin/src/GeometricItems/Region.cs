using System.Collections.Generic;

namespace SyneLin.GeometricItems
{
    /// <summary>
    /// A region of the geometric items: its outline and the polylines of its openings.
    /// </summary>
    public class Region
    {
        public Region()
        {
            Outline = new Polyline();
            PolylineList = new List<Polyline>();
        }

        public Polyline Outline { get; set; }

        public List<Polyline> PolylineList { get; set; }
    }
}
