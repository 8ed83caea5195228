namespace StructuralModelTools
{
    public static partial class Reinforcement3DOperations
    {
        /// <summary>
        /// The state of a region's start or end that Reinforcement3DOperations.SectionRegions's members read and
        /// write. Reinforcement3DOperations.CombineRegions declares the same fields with another version of the
        /// class (InitStartPosition, GetPosition, CopyParamFrom); this piece stands in for them while
        /// .CombineRegions waits, and goes once .CombineRegions is built.
        /// </summary>
        public partial class ReinforcedSectionRegionPosition
        {
            private byte positionType;
            private double position;
            private ReinforcedSectionRegionBase parent;
        }
    }
}
