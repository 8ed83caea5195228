/*
 * Holds one static flag shared by the whole process; if never set, it reads false.
 */
using SyneLin.ConnectionCalculator;
namespace ConModeler
{
    public static class ConModelerDataProviderSingleton
    {
        public static bool UseRemoteConFemSolver;
    }
}
