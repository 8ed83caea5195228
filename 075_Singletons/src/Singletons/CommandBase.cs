using System.Threading.Tasks;
using GALVENO.StartupApp;
using GALVENO.UI.Common;

namespace Singletons
{
    /// <summary>
    /// Base of the start-up program's commands (create, open, import, export a model): each is made
    /// for the program's controller, runs as a task that ends with its result, and describes
    /// itself for the status bar and the log.
    /// </summary>
    internal abstract class CommandBase<T> : ICommandHandler
    {
        private readonly MainViewController controller;

        protected CommandBase(MainViewController controller)
        {
            this.controller = controller;
        }

        /// <summary>The controller that made the command.</summary>
        internal MainViewController Controller
        {
            get { return this.controller; }
        }

        /// <summary>The controller, under the name the import command reads it by.</summary>
        internal MainViewController MainController
        {
            get { return this.controller; }
        }

        /// <summary>The controller, under the name the create and open commands read it by.</summary>
        protected MainViewController c2f7b3b58ef8bcf60e9df2bbee42ce9bd
        {
            get { return this.controller; }
        }

        /// <summary>Starts the command; the task ends with its result.</summary>
        internal abstract Task<T> ExecuteAsync();

        public abstract string GetCmdDescription();
    }
}
