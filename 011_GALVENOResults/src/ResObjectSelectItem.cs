#region Using directives

using EngineeringCommonServices;
using CI.DataModel;
using GALVENO.StructModel.Structure;

#endregion

namespace GALVENO.Results
{
    /// <summary>
    /// Links a selected model item to its position in the solver and in the stored results;
    /// MasterItem must be set before the debugger display shows it.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{MasterItem.GetType()}, {MasterItem.Id}, ModelItem.Id {ModelItem.Id}, InxInSolver {InxInSolver}, ElemId {ElemId}")]
    public class ResObjectSelectItem
    {
        #region public Methods
        /// <summary>
        /// Returns the index in the solver
        /// </summary>
        public int InxInSolver { get; set; }

        /// <summary>
        /// Returns the result index
        /// </summary>
        public int InxRes { get; set; }

        /// <summary>
        /// The count of the solver's items before this one (its index in the solver), by which the
        /// result files' entries of the item are reached.
        /// </summary>
        public int Count()
        {
            return this.InxInSolver;
        }

        #endregion public Methods

      #region CanChangeOpenedModel - to remove

        public double LengthElem { get; set; }

        public int ElemId { get; set; }

        /// <summary>
        /// LengthElem starts at 0 and is filled in by callers when a length applies.
        /// </summary>
        public ResObjectSelectItem(IModelItem idObj)
        {
            this.ModelItem = idObj;
            this.LengthElem = 0;
        }

        public int GetIdObj()
        {
            return this.ModelItem.Id;
        }

        public IModelItem ModelItem { get; set; }
        public IModelItem MasterItem { get; set; }

        public System.Type GetTypeObj()
        {
            return this.ModelItem.GetType();
        }

        public int IdPhysicalType1D { get; set; }
        #endregion CanChangeOpenedModel - to remove
    }
}
