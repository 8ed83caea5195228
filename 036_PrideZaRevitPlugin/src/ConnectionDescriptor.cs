/*
 * Gathers the Advance Steel plates, beams, weld points and lists of multi-contour beam notches
 * that make up one connection, so they can be passed around as a single object.
 */
using System.Collections.Generic;
using Autodesk.AdvanceSteel.Modelling;

namespace PrideZa.RevitPlugin
{
    public class ConnectionDescriptor
    {
        public List<Plate> Plates { get; set; }
        public List<Beam> Beams { get; set; }
        public Dictionary<long, List<BeamMultiContourNotch>> BeamMultiContourNotches { get; set; }
        public List<WeldPoint> Welds { get; set; }

        /// <summary>
        /// Every collection starts empty, so callers can add items right away.
        /// </summary>
        public ConnectionDescriptor()
        {
            Plates = new List<Plate>();
            Beams = new List<Beam>();
            BeamMultiContourNotches = new Dictionary<long, List<BeamMultiContourNotch>>();
            Welds = new List<WeldPoint>();
        }
    }
}
