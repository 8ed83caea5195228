/*
 * Records how many end plates a connection uses; OperationsInfo.EndPlate holds it.
 */
namespace PrideZa.ConDesignProposer.Common
{
    public class EndPlate
    {
        public int Count { get; set; }
    }
}
