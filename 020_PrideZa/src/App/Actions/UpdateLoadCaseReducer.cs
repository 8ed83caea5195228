namespace App.Actions
{
    using PrideZa.Store.Model;
    using PrideZa.SMemberStore.Actions;
    using PrideZa.SMemberStore.States;
    using Redux;

    /// <summary>
    /// Puts the load case of an UpdateLoadCaseAction in place of the stored one of its id, in the
    /// load cases and in the loading that the action names (its ItemId).
    /// </summary>
    internal sealed class UpdateLoadCaseReducer : IActionApplier
    {
        private static UpdateLoadCaseReducer instance;

        private UpdateLoadCaseReducer()
        {
        }

        internal static UpdateLoadCaseReducer Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new UpdateLoadCaseReducer();
                }

                return instance;
            }
        }

        public void Apply(IAction action, object context, ChangeLogger changelog)
        {
            var update = action as UpdateLoadCaseAction;
            LoadCaseReplacer.Replace(context as ContainerStorageImmutable, update.NewLoadCase, update.ItemId, changelog);
        }
    }
}
