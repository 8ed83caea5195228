/*
 * Base for actions whose result is a storage; only derived classes set it.
 */
using PrideZa.Store.Model;
using Redux;

namespace PrideZa.Store.Actions
{
    public abstract class SetStorageAction : IAction
    {
        public ContainerStorageImmutable Storage { get; protected set; }

        public override string ToString() { return string.Empty; }
    }
}
