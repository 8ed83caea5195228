using System.Collections.Generic;
using System.ComponentModel;
using GALVENO.Services.Setup;
using GALVENO.UI.Common;

namespace GALVENO.UI.Services.CodeValuesPresenter
{
    /// <summary>
    /// The code values' list of a setup as its presenter shows it: the rows, the national annex
    /// they are taken from (none for codes without annexes), and the check type and member type
    /// filters with their choices (the selected filters are choice keys: an enum value or its int).
    /// </summary>
    public class CodeValuesViewModel : INotifyPropertyChanged
    {
        private object checkType;
        private object memberType;

        public CodeValuesViewModel(CodeValueCollection data)
            : this(data, default(NationalAnnexCode))
        {
        }

        public CodeValuesViewModel(CodeValueCollection data, NationalAnnexCode annexCode)
        {
            Data = data;
            AnnexCode = annexCode;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>The rows; its ChangedItems are what a Commit writes back.</summary>
        public CodeValueCollection Data { get; }

        /// <summary>The national annex of the setup.</summary>
        public NationalAnnexCode AnnexCode { get; }

        /// <summary>The choices of the check type filter.</summary>
        public IEnumerable<ValueDescriptionPair> CheckTypeFilterItems { get; set; }

        /// <summary>The selected check type (a key of CheckTypeFilterItems).</summary>
        public object CheckType
        {
            get { return checkType; }
            set
            {
                checkType = value;
                OnPropertyChanged(nameof(CheckType));
            }
        }

        /// <summary>The choices of the member type filter.</summary>
        public IEnumerable<ValueDescriptionPair> MemberTypeFilterItems { get; set; }

        /// <summary>The selected member type (a key of MemberTypeFilterItems).</summary>
        public object MemberType
        {
            get { return memberType; }
            set
            {
                memberType = value;
                OnPropertyChanged(nameof(MemberType));
            }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
