using CI.DataModel;
using SyneLin.ConnectionPresenter;

namespace SyneLin.ResultsConnectionPresenter
{
    /// <summary>
    /// A checked part of the connection in the results scene, with the value of its check.
    /// </summary>
    public class CheckResultVM : ModelItemVM
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="checkedItem">The checked part.</param>
        /// <param name="checkValue">The value of its check.</param>
        public CheckResultVM(IModelItem checkedItem, double checkValue) : base(checkedItem)
        {
            this.CheckedItem = checkedItem;
            this.CheckValue = checkValue;
        }

        /// <summary>
        /// The checked part.
        /// </summary>
        public IModelItem CheckedItem { get; }

        /// <summary>
        /// The value of its check.
        /// </summary>
        public double CheckValue { get; }
    }
}
