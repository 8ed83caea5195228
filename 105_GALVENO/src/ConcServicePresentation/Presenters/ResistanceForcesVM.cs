/*
 * Supplies one row of the resistance-forces table as formatted strings. Each instance holds a
 * name, the combination result and an index. Each of the three value getters uses the index to
 * pick N, My or Mz from a different force set of the result and converts it with the matching unit
 * converter.
 */
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results;
using System;
using System.Text;
using System.Web;

namespace GALVENO.ConcServicePresentation.Presenters
{
    public class ResistanceForcesVM
    {
        private IHtmlString name;
        private ResultDiagramCapacityOneCombi resultDiagramCapacityOneCombi;
        /// <summary>
        /// Index 0 means N, 1 means My and 2 means Mz. Any other value makes every value getter
        /// return NaN text.
        /// </summary>
        private int index;


        
        public ResistanceForcesVM(IHtmlString name, ResultDiagramCapacityOneCombi resultDiagramCapacityOneCombi, int index)
        {
            this.name = name;
            this.resultDiagramCapacityOneCombi = resultDiagramCapacityOneCombi;
            this.index = index;
        }

        public IHtmlString Name
        {
            get { return this.name; }
        }

        /// <summary>
        /// X1 reads the design forces Fd.
        /// </summary>
        public string X1
        {
            get
            {
                switch (this.index)
                {
                    case 0:
                        // If the force set is null, the cell shows NaN instead of throwing.
                        // Otherwise the value is converted with a "N" parameter and a null
                        // culture, and the result is turned into a string. NaN text follows the
                        // current culture's number formatting.
                        return (resultDiagramCapacityOneCombi.Fd == null) ? Double.NaN.ToString() : new ForceConverter().Convert(this.resultDiagramCapacityOneCombi.Fd.N, typeof(double), "N", null).ToString();
                    case 1:
                        return (resultDiagramCapacityOneCombi.Fd == null) ? Double.NaN.ToString() : new BendMomentConverter().Convert(this.resultDiagramCapacityOneCombi.Fd.My, typeof(double), "My", null).ToString();
                    case 2:
                        return (resultDiagramCapacityOneCombi.Fd == null) ? Double.NaN.ToString() : new BendMomentConverter().Convert(this.resultDiagramCapacityOneCombi.Fd.Mz, typeof(double), "Mz", null).ToString();
                    // This branch catches any index outside 0 to 2, since the constructor accepts
                    // any int.
                    default:
                        return Double.NaN.ToString();
                }
            }
        }

        /// <summary>
        /// X2 follows the same pattern as X1 but reads Fu1.
        /// </summary>
        public string X2
        {
            get
            {
                switch (this.index)
                {
                    case 0:
                        return (resultDiagramCapacityOneCombi.Fu1 == null) ? Double.NaN.ToString() : new ForceConverter().Convert(this.resultDiagramCapacityOneCombi.Fu1.N, typeof(double), "N", null).ToString();
                    case 1:
                        return (resultDiagramCapacityOneCombi.Fu1 == null) ? Double.NaN.ToString() : new BendMomentConverter().Convert(this.resultDiagramCapacityOneCombi.Fu1.My, typeof(double), "My", null).ToString();
                    case 2:
                        return (resultDiagramCapacityOneCombi.Fu1 == null) ? Double.NaN.ToString() : new BendMomentConverter().Convert(this.resultDiagramCapacityOneCombi.Fu1.Mz, typeof(double), "Mz", null).ToString();
                    default:
                        return Double.NaN.ToString();
                }
            }
        }

        /// <summary>
        /// X3 follows the same pattern as X1 but reads Fu2.
        /// </summary>
        public string X3
        {
            get
            {
                switch (this.index)
                {
                    case 0:
                        return (resultDiagramCapacityOneCombi.Fu2 == null) ? Double.NaN.ToString() : new ForceConverter().Convert(this.resultDiagramCapacityOneCombi.Fu2.N, typeof(double), "N", null).ToString();
                    case 1:
                        return (resultDiagramCapacityOneCombi.Fu2 == null) ? Double.NaN.ToString() : new BendMomentConverter().Convert(this.resultDiagramCapacityOneCombi.Fu2.My, typeof(double), "My", null).ToString();
                    case 2:
                        return (resultDiagramCapacityOneCombi.Fu2 == null) ? Double.NaN.ToString() : new BendMomentConverter().Convert(this.resultDiagramCapacityOneCombi.Fu2.Mz, typeof(double), "Mz", null).ToString();
                    default:
                        return Double.NaN.ToString();
                }
            }
        }
    }
}
