/*
 * An action that carries a substructure id and a check service, both exposed internally as given.
 * Its ToString is only the id, so id 3 gives "3".
 */
using PrideZa.Structure.Services;
using Redux;

namespace PrideZa.SMemberStore.Actions
{
    public sealed class SetCurrentSubStructureId : IAction
    {
        private readonly int id;
        private readonly ICheckService checkService;

        public SetCurrentSubStructureId(int id, ICheckService checkService)
        {
            this.id = id;
            this.checkService = checkService;
        }

        internal int Id => id;

        internal ICheckService CheckService => checkService;

        public override string ToString()
        {
            int structureId = Id;
            return structureId.ToString();
        }
    }
}
