/*
 * Enumerates three SLS check classes: frequent, quasi-permanent and characteristics.
 */
namespace GALVENO.UI.StructModel
{
    public enum TypeResultsClassSLS { SLSFrequentCheckClass, SLSQuasiPermanentCheckClass, SLSCharacteristicsCheckClass }
}
