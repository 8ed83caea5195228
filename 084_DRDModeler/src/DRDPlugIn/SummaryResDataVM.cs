/*
 * Read-only view models over check-result wrappers: a generic base forwards the common check
 * fields from the Wrapper of its DiViewModel base, and derived classes add summary fields or a
 * group with a selectable member result. Every value is read from the wrapper on each access,
 * except the group's selection, which is cached. The group view model defaults that selection to
 * the first of its results and announces changes to it.
 */
namespace DRDModeler.DRDPlugIn
{
    using System.Collections.Generic;
    using System.Linq;
    using SyneLin.Common;
    using SyneLin.WsBase;

    /// <summary>
    /// T is constrained to a class implementing IDiWrapper and IBaseCheckResData, which is what
    /// lets every forwarded property read straight from Wrapper.
    /// </summary>
    public class BaseCheckResDataVM<T> : DiViewModel<T>
        where T : class, IDiWrapper, IBaseCheckResData
    {
        public BaseCheckResDataVM(Unity.IUnityContainer container)
            : base(container)
        {
        }

        public string Name => this.Wrapper.Name;

        public int LoadCaseId => this.Wrapper.LoadCaseId;

        public double CheckValue => this.Wrapper.CheckValue;

        public double LimitCheckValue => this.Wrapper.LimitCheckValue;

        public bool IsCalculated => this.Wrapper.IsCalculated;

        public bool NotAppliedAllLoad => this.Wrapper.NotAppliedAllLoad;

        public double Increment => this.Wrapper.Increment;

        public string IncrementString => this.Wrapper.IncrementString;

        public string ItemName => this.Wrapper.ItemName;

        /// <summary>
        /// Lets lists and combo boxes that show items by their string form display the check name.
        /// </summary>
        public override string ToString() => this.Name;
    }

    public class SummaryCheckResDataVM : BaseCheckResDataVM<SummaryCheckResDataWr>
    {
        public SummaryCheckResDataVM(Unity.IUnityContainer container)
            : base(container)
        {
        }
        
        public string CheckMessage => this.Wrapper.CheckMessage;

        public string LongCheckMessage => this.Wrapper.LongCheckMessage;

        public double CheckValueLastIncrement => this.Wrapper.CheckValueLastIncrement;

        public bool NotAppliedAllLoadLastIncrement => this.Wrapper.NotAppliedAllLoadLastIncrement;

        public double CheckValueSigma => this.Wrapper.CheckValueSigma;

        public double CheckValueEps => this.Wrapper.CheckValueEps;

        public string CalcCaseName => this.Wrapper.CalcCaseName;

        public SyneLin.DRDesign.CalcCaseType CalcCaseType => this.Wrapper.CalcCaseType;

        public SyneLin.DRDesign.SubCaseType SubCaseType => this.Wrapper.SubCaseType;

        public SummaryCheckResData.SummaryCheckType CheckType => this.Wrapper.CheckType;

        public bool Includeprestressing => this.Wrapper.Includeprestressing;

        /// <summary>
        /// Appends the increment text to the case name, e.g. "LC1" and "50%" give "LC1 50%"; if
        /// either is null or empty the case name is returned unchanged, which may itself be null or
        /// empty.
        /// </summary>
        public string CalcCaseNameInclIncrement
        {
            get
            {
                string name = this.CalcCaseName;
                if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(this.Wrapper.IncrementString))
                {
                    name = string.Format("{0} {1}", name, this.Wrapper.IncrementString);
                }

                return name;
            }
        }
    }

    public class SummaryCheckGroupResDataVM : BaseCheckResDataVM<SummaryCheckGroupResDataWr>
    {
        private SummaryCheckResData actualResultsData;

        public SummaryCheckGroupResDataVM(Unity.IUnityContainer container)
            : base(container)
        {
            this.actualResultsData = null;
        }

        public SummaryCheckResData GroupResult => this.Wrapper.GroupResult;

        public List<SummaryCheckResData> Results => this.Wrapper.Results;

        /// <summary>
        /// Lazily defaults to the first entry of Results; while Results is null or empty the field
        /// stays null and the default is retried on each read, and assigning null likewise brings
        /// back the first entry on the next read.
        /// </summary>
        public SummaryCheckResData ActualResultsData
        {
            get
            {
                if (this.actualResultsData is null)
                {
                    if (this.Results != null)
                    {
						this.actualResultsData = this.Results.FirstOrDefault();
                    }
                }

                return this.actualResultsData;
            }

            set
            {
                this.actualResultsData = value;
                // The notification carries the property name held in the Results resource string
                // rather than a literal name.
                this.NotifyPropertyChanged(Properties.Resources.Results);
            }
        }
    }
}
