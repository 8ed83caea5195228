using GALVENO.StructModel.Structure;
using Redux;

namespace PrideZa.Store.Actions
{
    using CI.DataModel;
    using GALVENO.StructModel.Structure;
    using Model;


    /// <summary>
    /// Edit a connection point without changing the members.
    /// </summary>
    public class EditConnectionPointAction : IAction
    {
        /// <summary>
        /// Carries the point to edit; the reducer applies the change.
        /// </summary>
        public IConnectionPoint ConnectionPoint { get; private set; }

        public EditConnectionPointAction(IConnectionPoint connectionPoint)
        {
            ConnectionPoint = connectionPoint;
        }
    }
}
