using System.ComponentModel;
using GALVENO.SWCCCheckData;

namespace GALVENO.Services.SteelSetup.SetupEC
{
    /// <summary>
    /// The deflection limit of one member type: the span over <see cref="Limit"/> (L/250 with 250),
    /// and a second value that the setup gives as zero. A changed value is told to
    /// <see cref="DeflectionLimits"/>, which passes it on.
    /// </summary>
    public class DeflectionLimitItem : IDeflectionLimitItem, INotifyPropertyChanged
    {
        private int limit;

        private int additionalLimit;

        public DeflectionLimitItem(MemberTypeForDeflectionCheck memberType, int limit, int additionalLimit)
        {
            this.MemberType = memberType;
            this.limit = limit;
            this.additionalLimit = additionalLimit;
        }

        /// <summary>The SIA setup's form: the member type by its index, with no second value.</summary>
        public DeflectionLimitItem(int memberType, int limit)
            : this((MemberTypeForDeflectionCheck)memberType, limit, 0)
        {
        }

        public DeflectionLimitItem(DeflectionLimitItem item)
            : this(item.MemberType, item.Limit, item.AdditionalLimit)
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public MemberTypeForDeflectionCheck MemberType { get; }

        public int Limit
        {
            get { return this.limit; }
            set
            {
                this.limit = value;
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.Limit)));
            }
        }

        public int AdditionalLimit
        {
            get { return this.additionalLimit; }
            set
            {
                this.additionalLimit = value;
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.AdditionalLimit)));
            }
        }
    }
}
