using PrideZa.Structure;
using Redux;

namespace PrideZa.SMemberStore.Actions
{
    /// <summary>
    /// Class to <see cref="SetStructureModelTypeAction"/> the state
    /// </summary>
    public class SetStructureModelTypeAction : IChangeModelAction
    {
        /// <summary>
        /// Readonly, so the model type cannot change after the action is created.
        /// </summary>
        private readonly StructureModelType modelType;

        /// <summary>
        /// Initializes a new instance of the <see cref="SetStructureModelTypeAction"/> class.
        /// </summary>
        public SetStructureModelTypeAction(StructureModelType modelType)
        {
            // Any value of the type is stored as given, with no range check.
            this.modelType = modelType;
        }

        /// <summary>
        /// Gets the value updated by this action
        /// </summary>
        internal StructureModelType ModelType => modelType;
    }
}
