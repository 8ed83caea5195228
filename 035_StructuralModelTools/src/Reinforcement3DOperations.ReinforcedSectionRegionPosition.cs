namespace StructuralModelTools
{
    public static partial class Reinforcement3DOperations
    {
        /// <summary>
        /// The state of a region's start or end that Reinforcement3DOperations.18's members read and
        /// write. Reinforcement3DOperations.17 declares the same fields with another version of the
        /// class (InitStartPosition, GetPosition, CopyParamFrom); this piece stands in for them while
        /// .17 waits, and goes once .17 is built.
        /// </summary>
        public partial class ReinforcedSectionRegionPosition
        {
            private byte positionType;
            private double position;
            private ReinforcedSectionRegionBase parent;
        }
    }
}
