namespace App.Actions
{
    using GALVENO.StructModel.Structure;
    using PrideZa.Store.Model;
    using PrideZa.SMemberStore.Actions;
    using PrideZa.SMemberStore.States;
    using PrideZa.SMemberStore.Tools;
    using Redux;
    using SyneLin.Connections.Data;

    /// <summary>
    /// Adds, deletes or updates an operation of a design member. The member's operations are
    /// stored under the design member's id; they are replaced by a new list, so the earlier
    /// storage keeps its own. An operation is found by its OperationId.
    /// </summary>
    internal sealed class MemberOperationReducer : IActionApplier
    {
        private static MemberOperationReducer instance;

        private MemberOperationReducer()
        {
        }

        internal static MemberOperationReducer Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MemberOperationReducer();
                }

                return instance;
            }
        }

        public void Apply(IAction action, object context, ChangeLogger changelog)
        {
            var container = (context as ContainerStorageImmutable).GetContainer<IDesignMemberOperations>();
            var operationAction = action as MemberOperationAction;
            container.TryGetValue(operationAction.DesignMemberId, out IDesignMemberOperations current);

            var changed = new DesignMemberOperations
            {
                Name = current?.Name,
                DesignMemberId = operationAction.DesignMemberId,
                ConPointId = current?.ConPointId ?? 0,
            };

            if (current != null)
            {
                foreach (object operation in current.Operations)
                {
                    if (operation is ConnectionCmdData data && data.OperationId == operationAction.Operation.OperationId)
                    {
                        // Deleted, or put back as updated; an added one goes at the end.
                        if (!(action is DeleteMemberOperationAction) && !(action is AddMemberOperationAction))
                        {
                            changed.Operations.Add(operationAction.Operation);
                        }

                        continue;
                    }

                    changed.Operations.Add(operation);
                }
            }

            if (action is AddMemberOperationAction)
            {
                changed.Operations.Add(operationAction.Operation);
            }

            container.Set(changed, operationAction.DesignMemberId);
            changelog.EvaluateChange(() => new ObjectDiff(operationAction.DesignMemberId, typeof(IDesignMemberOperations), nameof(IDesignMemberOperations.Operations)));
        }
    }
}
