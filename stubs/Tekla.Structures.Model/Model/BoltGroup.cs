// Stand-in for Tekla Structures' BoltGroup (host API, not served): bolts joining parts, with their positions.
using System.Collections;

namespace Tekla.Structures.Model
{
    public class BoltGroup : ModelObject
    {
        public Part PartToBoltTo { get; set; }
        public Part PartToBeBolted { get; set; }
        public ArrayList OtherPartsToBolt { get; set; } = new ArrayList();
        public ArrayList BoltPositions { get; set; } = new ArrayList();
        public double BoltSize { get; set; }
        public double Length { get; set; }
        public bool Bolt { get; set; } = true;
    }
}
