/*
 * Holds one Tekla pick: design code, connection point, picked beams and extra connection parts,
 * which the storage strategies turn into projects.
 */
using System.Collections.Generic;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;

namespace SyneLin.TeklaLink
{
    public class SelectedItemsInTS
    {
        public int DesignCode { get; set; }
        public Point ConnectionPoint { get; set; }
        public IList<Beam> SelectedBeams { get; set; }
        public IList<Part> ConnectionParts { get; set; }
    }
}
