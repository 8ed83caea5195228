/*
 * Holds the rows of 2D internal-force extremes for a slab in an observable list, together with the
 * columns that are marked read-only.
 */
using CI.Common;
using System.Collections;
using System.Collections.CI.Common;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace GALVENO.UI.Concrete.ServicePoint
{
    public class ExtremeCombinationSlabLoadVM
    {
        private ObservableList<InternalForce2DExtremeVM> loads;

        /// <summary>
        /// Starts with one default row, so Loads is never empty on construction.
        /// </summary>
        public ExtremeCombinationSlabLoadVM()
        {
            loads = new ObservableList<InternalForce2DExtremeVM>();
            loads.Add(new InternalForce2DExtremeVM());
        }

        [SuppressMessage("Performance", "CA1819:Properties should not return arrays", Justification = "<Pending>")]
        public IList<InternalForce2DExtremeVM> Loads
        {
            get
            {
                return loads;
            }
        }

        /// <summary>
        /// Null until it is assigned.
        /// </summary>
        public List<int> ReadOnlyColumns { get; set; }
    }
}
