/*
 * Redux action that carries a substructure id together with its calculation outcome, and holds no
 * storage of its own.
 */
using Redux;
using PrideZa.Store.States;

namespace PrideZa.Store.Actions
{
	public sealed class SetCalculationSubStructureAction : IAction
    {
        public int SubstructureId { get; set; }

        public SubStructureResult Result { get; set; }

        public SetCalculationSubStructureAction(int id, SubStructureResult res)
        {
            SubstructureId = id;
            Result = res;
        }
    }
}
