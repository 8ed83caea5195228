/*
 * Wraps BOMSetupData as a view-type client and adds no members beyond what the base class
 * provides.
 */
namespace DRDModeler.DRDPlugIn
{
    using SyneLin.Common;
    using SyneLin.Common.Parameters;

    public class BOMSetupWr : UrClientComplex<BOMSetupData>
    {
         public BOMSetupWr() : base(UrClientType.View)
        {
        }
    }
}
