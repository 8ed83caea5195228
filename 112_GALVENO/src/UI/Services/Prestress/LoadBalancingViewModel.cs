using System.Collections.ObjectModel;
using CI.DataModel;
using GALVENO.Services.Prestress;
using GALVENO.StructModel.Loading;

namespace GALVENO.UI.Services.Prestress
{
    /// <summary>
    /// Model of single load balancing row for whole member and section
    /// </summary>
    public class LoadBalancingViewModel : IPropertyDataChanged
    {
        #region Constructors

        /// <summary>
        /// Properties are filled by an object initializer inside the assembly, because their
        /// setters are internal.
        /// </summary>
        public LoadBalancingViewModel()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Collection of this model (the table), and there index can determinate
        /// </summary>
        public ObservableCollection<LoadBalancingViewModel> Parent { get; internal set; }

        /// <summary>
        /// Index (1 based)
        /// </summary>
        public int Index
        {
            // 1-based position in Parent, or -1 without a Parent. A row that is not in Parent
            // gives IndexOf -1, so Index becomes 0.
            get { return Parent == null ? -1 : Parent.IndexOf(this) + 1; }
        }

        /// <summary>
        /// Load case - value to balance
        /// </summary>
        public GALVENO.StructModel.Loading.ILoadCase Load { get; internal set; }

        /// <summary>
        /// Generate tendon load case
        /// </summary>
        public GALVENO.StructModel.Loading.ILoadCase TendonLoad { get; internal set; }

        /// <summary>
        /// Result of tendon
        /// </summary>
        public ITendonResult Result { get; internal set; }

        /// <summary>
        /// Show actual Tendon
        /// </summary>
        public TendonViewModel Tendon { get; internal set; }

        /// <summary>
        /// Balancing ratio at the current cross-section position.
        /// </summary>
        public double LoadBalancingSections { get; internal set; }

        /// <summary>
        /// Balancing ratio of the whole member, from the resultants along the loaded lengths.
        /// </summary>
        public double LoadBalancing { get; internal set; }

        /// <summary>
        /// Positive part of the tendon load plus the applied load, integrated along the member in
        /// the chosen direction.
        /// </summary>
        public double UnbalancedLoadPositive { get; internal set; }

        public double UnbalancedLoadNegative { get; internal set; }

        #endregion

        #region Implementation of IPropertyDataChanged

        /// <summary>
        /// The property name is ignored. Passing null to the tendon signals, by the usual WPF
        /// convention, that all of its properties have changed.
        /// </summary>
        public void NotifyPropertyChanged(string property)
        {
            if (Tendon != null)
            {
                Tendon.NotifyPropertyChanged(null);
            }
        }
        #endregion
    }
}
