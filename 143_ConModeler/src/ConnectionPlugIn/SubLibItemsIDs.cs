/*
 * Base ids for sub library items, spaced 50 apart up to 300, then 400.
 */
namespace ConModeler.ConnectionPlugIn
{
    public enum SubLibItemsIDs
    {
        WeldBaseId = 100,
        PlateDataId = 150,
        AnchoringDataId = 200,
        EndPlateDataId = 250,
        BeamSegmentStubShared = 300,
        FasteningDataId = 400
    }
}
