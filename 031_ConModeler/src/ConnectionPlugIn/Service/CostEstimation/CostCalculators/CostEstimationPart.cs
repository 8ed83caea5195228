/*
 * Names the four kinds of connection element that cost estimation tells apart, with fixed values 0
 * to 3.
 */
namespace ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators
{
    public enum CostEstimationPart
    {
        Plate = 0,
        Bolt = 1,
        Weld = 2,
        BoltHole = 3,
    }
}
