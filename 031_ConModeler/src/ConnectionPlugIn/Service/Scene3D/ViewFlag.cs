/*
 * Enumerates scene content kinds, from structural members through result layers to the clipping
 * box, each with an explicit value, contiguous from 0 to 34.
 */
using CI.GraphicModel;

namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
    /// <summary>
    /// Describes visualisation settings for
    /// </summary>
    public enum ViewFlag
    {
        /// <summary>
        /// Values are sequential, not powers of two, so OR-ing ConnectionPoints (1) with Nodes (2)
        /// gives 3, which is StructureSupports; compare flags by equality, never as bit masks.
        /// </summary>
        StructuralMembers = 0,
        ConnectionPoints = 1,
        Nodes = 2,
        StructureSupports = 3,
        SMembers = 4,
        LoadCase = 5,
        Beams = 6,
        Plates = 7,
        ConnectionParts = 8,
        Anchors = 9,
        Loads = 10,
        WeldedPart = 11,
        Dimensions = 12,
        Supports = 13,
        LoadDiagram = 14,
        BoltForces = 15,
        Welds = 16,
        WorkPlane = 17,
        ConcreteBlock = 18,
        InternalWelds = 19,
        AddedBeams = 20,
        Reinforcement = 21,
        PlateResults = 22,
        WeldResults = 23,
        AnchorResults = 24,
        OveralCheckResults = 25,
        Member1DResults = 26,
        InternalForces = 27,
        Reactions = 28,
        ImportedInternalForces = 29,
        Sections = 30,
        LongReinfResults = 31,
        SurfaceResults = 32,
        ClippingBox = 33,
        SupportedAreas = 34,
    }
}
