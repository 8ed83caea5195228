/*
 * Exposes one reinforcement ratio result as four read-only values, a maximum and a minimum for
 * each of the _Eff and _Geom pairs. Each value is read straight from the wrapped
 * ReinforcementRatioResDataWr in Data.
 */
namespace DRDModeler.DRDPlugIn
{
    using Unity;

    /// <summary>
    /// ReinforcementRatio CbFEM result
    /// </summary>
    public class ReinforcementRatioResDataVM : BaseCheckResDataVM<ReinforcementRatioResDataWr>
    {
        public ReinforcementRatioResDataVM(IUnityContainer container)
           : base(container)
        {
        }

        /// <summary>
        /// The names here match Data's own names one for one, so the getters add no conversion.
        /// </summary>
        public double ReinfRatioMax_Eff
        {
            get { return this.Data.ReinfRatioMax_Eff; }
        }

        public double ReinfRatioMin_Eff
        {
            get { return this.Data.ReinfRatioMin_Eff; }
        }

        public double ReinfRatioMax_Geom
        {
            get { return this.Data.ReinfRatioMax_Geom; }
        }

        public double ReinfRatioMin_Geom
        {
            get { return this.Data.ReinfRatioMin_Geom; }
        }
    }
}
