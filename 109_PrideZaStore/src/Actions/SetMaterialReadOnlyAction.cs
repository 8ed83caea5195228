/*
 * Carries a single read-only flag, set once at construction.
 */
using Redux;

namespace PrideZa.Store.Actions
{
    public sealed class SetMaterialReadOnlyAction : IAction
    {
        public SetMaterialReadOnlyAction(bool readOnly)
        {
            this.ReadOnly = readOnly;
        }
        public bool ReadOnly { get; }
    }
}
