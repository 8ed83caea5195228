/*
 * Exposes one bond model check result to the view as read-only properties. Every getter reads
 * straight from the wrapped Data object of type BondModelCheckResDataWr, which the base class
 * BaseCheckResDataVM holds. No value is cached, so each read reflects whatever Data holds at that
 * moment.
 */
namespace DRDModeler.DRDPlugIn
{
    using System;
    using System.Collections.Generic;

    using Unity;

    /// <summary>
    /// BondModelCheck CbFEM result
    /// </summary>
    public class BondModelCheckResDataVM : BaseCheckResDataVM<BondModelCheckResDataWr>
    {
        /// <summary>
        /// The container is only handed on to the base class, which makes the result data available
        /// as Data.
        /// </summary>
        public BondModelCheckResDataVM(IUnityContainer container)
           : base(container)
        {
        }

        public double TauMax
        {
            get { return this.Data.TauMax; }
        }

        public double SigmaMax
        {
            get { return this.Data.SigmaMax; }
        }

        public double EpsMax
        {
            get { return this.Data.EpsMax; }
        }

        public double SigmaCheck
        {
            get { return this.Data.SigmaCheck; }
        }

        public double EndForce
        {
            get { return this.Data.EndForce; }
        }

        public double NForce
        {
            get { return this.Data.NForce; }
        }

        public double NForceLim
        {
            get { return this.Data.NForceLim; }
        }

        public double PointX
        {
            get { return this.Data.PointX; }
        }

        public double PointY
        {
            get { return this.Data.PointY; }
        }

        /// <summary>
        /// 1D values for output 
        /// - List of Bar1DId in CS2DRebarMesh
        /// - Bool - true -selected bar
        /// </summary>
        public IList<Tuple<int, bool>> Element1DValues
        {
            // The getter hands out whatever list Data returns, so a caller that changes it works
            // on Data's list.
            get { return this.Data.Element1DValues; }
        }
    }
}
