/*
 * Holds the rows of internal-force extremes for a member in an observable list, together with the
 * columns that are marked read-only.
 */
using CI.Common;
using System.Collections;
using System.Collections.CI.Common;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace GALVENO.UI.Concrete.ServicePoint
{
    public class ExtremeCombinationLoadVM
    {
        private ObservableList<InternalForceExtremeVM> loads;

        /// <summary>
        /// Starts with one default row, so Loads is never empty on construction.
        /// </summary>
        public ExtremeCombinationLoadVM()
        {
            loads = new ObservableList<InternalForceExtremeVM>();
            loads.Add(new InternalForceExtremeVM());
        }

        [SuppressMessage("Performance", "CA1819:Properties should not return arrays", Justification = "<Pending>")]
        public IList<InternalForceExtremeVM> Loads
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
