/*
 * Exposes one calculation presumption result as read-only properties that pass straight through to
 * the wrapped CalculationPresumptionResDataWr in Data. Nothing is computed or cached here.
 */
namespace DRDModeler.DRDPlugIn
{
    using Unity;

    /// <summary>
    /// CalculationPresumption CbFEM result
    /// </summary>
    public class CalculationPresumptionResDataVM : BaseCheckResDataVM<CalculationPresumptionResDataWr>
    {
        public CalculationPresumptionResDataVM(IUnityContainer container)
           : base(container)
        {
        }

        /// <summary>
        /// Published as TypeResult although it reads Data.TypeTable, so bindings must use this
        /// property name.
        /// </summary>
        public CheckSetupData.TypeTable TypeResult
        {
            get
            {
                return Data.TypeTable;
            }
        }

        public string Description
        {
            get { return this.Data.Description; }
        }

        /// <summary>
        /// Is present in ResultTable
        /// </summary>
        public bool PresentInResultTable
        {
            // Reads Data.PresentInTable; the view-model name adds the word Result.
            get
            {
                return Data.PresentInTable;
            }
        }

        /// <summary>
        /// Is in report
        /// </summary>
        public bool PresentInReport
        {
            get
            {
                return Data.PresentInReport;
            }
        }
    }
}
