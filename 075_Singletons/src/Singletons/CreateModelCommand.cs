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
    /// <summary>
    /// Lets the user pick a folder and loads the model database inside it as a new model.
    /// </summary>
    class CreateModelCommand : CommandBase<CommandResult>
    {
        // Logger
        static IIdeaLogger logger =
          InstanceHolder095.c949c1f9717b25ab294829b24496140f0(ResourceStringTable.c1e8a1deb8085032983d832a564241871(15669), 0);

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
            // The dialog is shown synchronously before any task is created. ExecuteAsync must
            // therefore be called on a thread that can show a Windows Forms dialog.
            InstanceHolder0432.c4b4a9b57e2cf43911d0d352e2916ab93(logger, ResourceStringTable.c1e8a1deb8085032983d832a564241871(15594), null);

            FolderBrowserDialog dialog = c116ba427063533469967f51a2f2d95a7.c949c1f9717b25ab294829b24496140f0();
            dialog.ShowNewFolderButton = Holder015.c4b4a9b57e2cf43911d0d352e2916ab93(c2f7b3b58ef8bcf60e9df2bbee42ce9bd);
            dialog.Description = ServiceHolder099.c949c1f9717b25ab294829b24496140f0();
            // Any answer other than OK yields Cancelled and does no model work.
            if (StaticHolder108.c4b4a9b57e2cf43911d0d352e2916ab93(dialog) != DialogResult.OK)
                return InstanceHolder0132.c949c1f9717b25ab294829b24496140f0().StartNew<CommandResult>(() =>
                  new CommandResult()
                  {
                      OpenningResult = CommandResult.ResultStatus.Cancelled
                  });

            string folderPath = LabelSentinel.c4b4a9b57e2cf43911d0d352e2916ab93(dialog);

            GALVENO.StructModel.StructuralModel structModel = null;

            // Each early check returns its Failed result wrapped in a task, so callers always get
            // a task whatever the outcome.
            if (!ServiceHolder108.c949c1f9717b25ab294829b24496140f0(folderPath))
                return InstanceHolder0132.c949c1f9717b25ab294829b24496140f0().StartNew<CommandResult>(() =>
                  new CommandResult()
                  {
                      OpenningResult = CommandResult.ResultStatus.Failed,
                      IssueDescription = string.Format(c1bbda9eb65e75a6247c636322e869dcf.c949c1f9717b25ab294829b24496140f0(), folderPath)
                  });

            // The database path is the chosen folder joined with the default database file name.
            string databasePath = NimbusHolder.c949c1f9717b25ab294829b24496140f0(folderPath, CI.Common.DefaultFileNames.StructModelDatabase);

            // Both checks must pass. If either fails, the result is Failed with the folder in the
            // message.
            if (!ServiceHolder142.c949c1f9717b25ab294829b24496140f0(databasePath) || !ServiceHolder142.c949c1f9717b25ab294829b24496140f0(ServiceHolder083.c949c1f9717b25ab294829b24496140f0(databasePath)))
                return InstanceHolder0132.c949c1f9717b25ab294829b24496140f0().StartNew<CommandResult>(() =>
                  new CommandResult()
                  {
                      OpenningResult = CommandResult.ResultStatus.Failed,
                      IssueDescription = string.Format(WetlandHolder.c949c1f9717b25ab294829b24496140f0(), folderPath)
                  });

            // Now I know that the given directory does contain a model database
            return InstanceHolder0132.c949c1f9717b25ab294829b24496140f0().StartNew<CommandResult>(() =>
            {
                // Exceptions raised while loading are logged and turned into a Failed result that
                // names the folder.
                try
                {
                    GALVENO.Services.Common.IServiceInputParam inputParam = InstanceHolder097.c949c1f9717b25ab294829b24496140f0(folderPath, CoreSentinel.c4b4a9b57e2cf43911d0d352e2916ab93(
                      c2f7b3b58ef8bcf60e9df2bbee42ce9bd), null, null);
                    WindowSentinel.c4b4a9b57e2cf43911d0d352e2916ab93(inputParam, InstanceHolder0622.c949c1f9717b25ab294829b24496140f0());
                    // Imported, rather than Opened, marks a model loaded from a folder.
                    return
                        new CommandResult
                        {
                            ServiceInputParam = inputParam,
                            OpenningResult = CommandResult.ResultStatus.Imported,
                            IssueDescription = string.Format(c07ed5a42141986920af1b6cba6fc6069.c949c1f9717b25ab294829b24496140f0(), folderPath)
                        };
                }

                catch (Exception ex)
                {
                    LogWriter.c4b4a9b57e2cf43911d0d352e2916ab93(CreateModelCommand.logger,
                      ResourceStringTable.c1e8a1deb8085032983d832a564241871(19089), ex, null);

                    if (structModel != null)
                        c0f0ecb3c090e551f5b20ff220e9987bb.c4b4a9b57e2cf43911d0d352e2916ab93(structModel);

                    return
                        new CommandResult
                        {
                            IssueDescription = string.Format(Holder028.c949c1f9717b25ab294829b24496140f0(), folderPath),
                            OpenningResult = CommandResult.ResultStatus.Failed
                        };
                }
            });
        }

        public override string GetCmdDescription() =>
          c0bd1042d0ff00f9708e775698ace9809.c949c1f9717b25ab294829b24496140f0();
    }
}
