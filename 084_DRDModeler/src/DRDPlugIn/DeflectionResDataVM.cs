/*
 * Exposes one deflection result, its value, type and X and Z position, as read-only properties
 * that read directly from the wrapped DeflectionResDataWr in Data. Nothing is computed here.
 */
namespace DRDModeler.DRDPlugIn
{
    using Unity;

    /// <summary>
    /// Deflection CbFEM result
    /// </summary>
    public class DeflectionResDataVM : BaseCheckResDataVM<DeflectionResDataWr>
    {
        public DeflectionResDataVM(IUnityContainer container)
           : base(container)
        {
        }

        public double Deflection
        {
            get { return this.Data.Deflection; }
        }

        public string DeflectionType
        {
            get { return this.Data.DeflectionType; }
        }

        public double PositionX
        {
            get { return this.Data.PositionX; }
        }

        public double PositionZ
        {
            get { return this.Data.PositionZ; }
        }
    }
}
