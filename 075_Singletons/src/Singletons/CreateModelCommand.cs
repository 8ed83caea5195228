/*
 * Lets the user pick a folder and, if it holds a structural model database, loads it into a new
 * service input parameter. Every outcome comes back as a task from InstanceHolder0132's StartNew.
 * A cancelled dialog or a failed folder or database check returns at once with Cancelled or
 * Failed. Otherwise the load runs inside that task, and any exception there is logged and turned
 * into a Failed result.
 */
using CI.ProjectData;
using CI.ProjectData.PublicationLogger;
using GALVENO.Services.NonConformity;
using GALVENO.StartupApp;
using PrideZa.Diagnostics;
using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Singletons
{
    class CreateModelCommand : CommandBase<CommandResult>
    {
        // Logger
        static IIdeaLogger logger =
          InstanceHolder095.Invoke(ResourceStringTable.GetString(15669), 0);

        internal
        CreateModelCommand(
          GALVENO.StartupApp.MainViewController controller
        ) : base(controller)
        { }

        /// <summary>
        /// It is a command for creating structural model, need to act on UI thread
        /// </summary>
        internal override Task<CommandResult> ExecuteAsync()
        {
            // Logged before the dialog opens, so it is written even when the user cancels.
            InstanceHolder0432.Invoke(logger, ResourceStringTable.GetString(15594), null);

            FolderBrowserDialog dialog = FolderDialogFactory.Invoke();
            dialog.ShowNewFolderButton = Holder015.OffersNewFolder(Controller);
            dialog.Description = ServiceHolder099.Invoke();
            // Any dialog result other than OK counts as a cancel, and none of the checks below are
            // run.
            if (StaticHolder108.Invoke(dialog) != DialogResult.OK)
                return InstanceHolder0132.Invoke().StartNew<CommandResult>(() =>
                  new CommandResult()
                  {
                      OpenningResult = CommandResult.ResultStatus.Cancelled
                  });

            string folderPath = LabelSentinel.Invoke(dialog);

            GALVENO.StructModel.StructuralModel structModel = null;

            // The folder is checked before the database path is built from it, so a failing folder
            // gives its own message and not the database one.
            if (!ServiceHolder108.Invoke(folderPath))
                return InstanceHolder0132.Invoke().StartNew<CommandResult>(() =>
                  new CommandResult()
                  {
                      OpenningResult = CommandResult.ResultStatus.Failed,
                      IssueDescription = string.Format(FolderMissingMessage.Invoke(), folderPath)
                  });

            // The database path is the chosen folder joined with the default structural model
            // database file name.
            string databasePath = NimbusHolder.Invoke(folderPath, CI.Common.DefaultFileNames.StructModelDatabase);

            // Both the database path and the path that ServiceHolder083 derives from it must pass
            // ServiceHolder142; if either fails, the result is Failed with a message formatted
            // with the folder path.
            if (!ServiceHolder142.Invoke(databasePath) || !ServiceHolder142.Invoke(ServiceHolder083.Invoke(databasePath)))
                return InstanceHolder0132.Invoke().StartNew<CommandResult>(() =>
                  new CommandResult()
                  {
                      OpenningResult = CommandResult.ResultStatus.Failed,
                      IssueDescription = string.Format(WetlandHolder.Invoke(), folderPath)
                  });

            // Now I know that the given directory does contain a model database
            return InstanceHolder0132.Invoke().StartNew<CommandResult>(() =>
            {
                // The catch below turns any exception in this body into a Failed result, so this
                // code does not leave the returned task faulted.
                try
                {
                    // The input parameter is built from the folder path and a value taken from the
                    // controller; its last two arguments are null.
                    GALVENO.Services.Common.IServiceInputParam inputParam = InstanceHolder097.Invoke(folderPath, CoreSentinel.Invoke(
                      Controller), null, null);
                    WindowSentinel.Invoke(inputParam, InstanceHolder0622.Invoke());
                    // This command reports Imported on success, where OpenModelCommand reports
                    // Opened, so callers can tell the two apart by status.
                    return
                        new CommandResult
                        {
                            ServiceInputParam = inputParam,
                            OpenningResult = CommandResult.ResultStatus.Imported,
                            IssueDescription = string.Format(ModelLoadedMessage.Invoke(), folderPath)
                        };
                }

                catch (Exception ex)
                {
                    LogWriter.Invoke(CreateModelCommand.logger,
                      ResourceStringTable.GetString(19089), ex, null);

                    if (structModel != null)
                        FailedModelDisposal.Invoke(structModel);

                    return
                        new CommandResult
                        {
                            IssueDescription = string.Format(Holder028.Invoke(), folderPath),
                            OpenningResult = CommandResult.ResultStatus.Failed
                        };
                }
            });
        }

        /// <summary>
        /// The text shown for this command comes from NewModelDescription.
        /// </summary>
        public override string GetCmdDescription() =>
          NewModelDescription.Invoke();
    }
}
