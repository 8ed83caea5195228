using System;
using System.IO;
using System.Threading.Tasks;
using Microsoft.Win32;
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

        /// <summary>The command's description, which the open command names its model by.</summary>
        protected string Description
        {
            get { return GetCmdDescription(); }
        }

        /// <summary>
        /// Starts the command; the task ends with its result. The import commands that leave it to
        /// the base (StructModelCommand, ImportMembersCommand) import a file that the user picks:
        /// a cancelled dialog ends with CreateCancelledAction's result, a chosen file with
        /// CreateImportAction's, run on a task.
        /// </summary>
        internal virtual Task<T> ExecuteAsync()
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Title = GetCmdDescription();
            if (dialog.ShowDialog() != true)
                return InstanceHolder0132.Invoke().StartNew<T>(CreateCancelledAction());
            string filePath = dialog.FileName;
            return InstanceHolder0132.Invoke().StartNew<T>(CreateImportAction(Path.GetFileNameWithoutExtension(filePath), filePath, GetCmdDescription()));
        }

        /// <summary>
        /// What a cancelled import ends with: no result, as NoOpCommand's.
        /// </summary>
        protected virtual Func<T> CreateCancelledAction()
        {
            return () => default(T);
        }

        /// <summary>
        /// The import of the chosen file (the model's name, the file, the command's description);
        /// a command that has none ends as a cancelled one.
        /// </summary>
        protected virtual Func<T> CreateImportAction(string modelName, string filePath, string description)
        {
            return CreateCancelledAction();
        }

        /// <summary>
        /// Starts the export command (ExportModelCommand); the others start as ExecuteAsync does.
        /// </summary>
        internal virtual Task<T> ExportModelAsync()
        {
            return ExecuteAsync();
        }

        public abstract string GetCmdDescription();
    }
}
