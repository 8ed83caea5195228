/*
 * Count of gusset plates, with MaterialType flags that may combine several materials.
 */
namespace PrideZa.ConDesignProposer.Common
{
    public class GussetPlate
    {
        public int Count { get; set; }
        public MaterialType GussetPlateType { get; set; }
    }
}
