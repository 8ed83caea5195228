using SyneLin.DRDesignDRModel2DClearSript;

namespace SyneLin.DRDesign.Commands
{
    /// <summary>
    /// Base of the script commands that build the DR 2D model. Each command is found by the Guid
    /// on its class and runs on the model with the parameters of its operation.
    /// </summary>
    public abstract class DRDesignCommandBase
    {
        /// <summary>
        /// Runs the command on the model.
        /// </summary>
        /// <param name="context">The script execution context the command reads materials and
        /// settings from.</param>
        /// <param name="param">The parameters of the command's operation.</param>
        /// <param name="model">The model the command creates its objects in.</param>
        /// <returns>What the command created, or its result.</returns>
        public abstract object ExecuteCommand(IScriptExecutionContext context, object param, IDRModel2D model);
    }
}
