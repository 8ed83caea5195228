/*
 * Exposes one nonconformity result for display. Description is read straight from the wrapped
 * Data, Severity is cast to the NonConformitySeverity enum, and ItemNames joins Data.SourceItems
 * into a single text.
 */
namespace DRDModeler.DRDPlugIn
{
    using GALVENO.Services.NonConformity;
    using Unity;

    /// <summary>
    /// Nonconformity CbFEM result
    /// </summary>
    public class NonconformityResDataVM : BaseCheckResDataVM<NonconformityResDataWr>
    {
        public NonconformityResDataVM(IUnityContainer container)
           : base(container)
        {
        }

        public string Description
        {
            get { return this.Data.Description; }
        }

        public NonConformitySeverity Severity
        {
            // A plain cast: a stored number with no matching enum member still comes through as
            // that number.
            get { return (NonConformitySeverity)this.Data.Severity; }
        }

        /// <summary>
        /// A null list or an empty list both give an empty string.
        /// </summary>
        public string ItemNames
        {
            get
            {
                var sourceItems = this.Data.SourceItems;
                if (sourceItems != null)
                {
                    if (sourceItems.Count > 0)
                    {
                        string res = string.Empty;
                        // The loop reads Data.SourceItems again rather than the local copy that
                        // was checked for null.
                        foreach (var name in this.Data.SourceItems)
                        {
                            // Names are joined with a comma and no space, so ["A","B"] gives
                            // "A,B". Because an empty result counts as a start, ["","B"] gives
                            // "B", while ["A","","B"] gives "A,,B".
                            res = string.IsNullOrEmpty(res) ? name : res + "," + name;
                        }

                        return res;
                    }
                }

                return string.Empty;
            }
        }
    }
}
