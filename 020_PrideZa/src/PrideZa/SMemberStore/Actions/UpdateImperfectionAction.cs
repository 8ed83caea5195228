using GALVENO.StructModel.Loading;
using Redux;

namespace PrideZa.SMemberStore.Actions
{
    /// <summary>
    /// An edited imperfection of a load case (051's eigen imperfection and GMNIA views make it): the
    /// imperfection and the id of the load case that it belongs to.
    /// </summary>
    public sealed class UpdateImperfectionAction : IAction
    {
        public UpdateImperfectionAction(IImperfection imperfectionCaseItem, int imperfectionId)
        {
            ImperfectionCaseItem = imperfectionCaseItem;
            ImperfectionId = imperfectionId;
        }

        public IImperfection ImperfectionCaseItem { get; }

        /// <summary>The id of the load case whose imperfection is edited.</summary>
        public int ImperfectionId { get; }
    }
}
