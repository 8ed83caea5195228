/*
 * Exposes one tensile strain result, Eps1 with its X and Z position, as read-only properties that
 * read directly from the wrapped TensileStrainResDataWr in Data.
 */
namespace DRDModeler.DRDPlugIn
{
    using Unity;

    /// <summary>
    /// TensileStrain CbFEM result
    /// </summary>
    public class TensileStrainResDataVM : BaseCheckResDataVM<TensileStrainResDataWr>
    {
        public TensileStrainResDataVM(IUnityContainer container)
           : base(container)
        {
        }

        public double Eps1
        {
            get { return this.Data.Eps1; }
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
