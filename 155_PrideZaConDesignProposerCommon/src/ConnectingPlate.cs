/*
 * Count of connecting plates, with MaterialType flags that may combine several materials.
 */
namespace PrideZa.ConDesignProposer.Common
{
    public class ConnectingPlate
    {
        public int Count { get; set; }
        public MaterialType ConnectingPlateType { get; set; }
    }
}
