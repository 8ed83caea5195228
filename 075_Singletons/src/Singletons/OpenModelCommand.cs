/*
 * Opens a model from the file path given at construction. The work runs in a task. It loads an
 * assembly, creates a structural model generator, and passes the import call to Holder059 with
 * normal dispatcher priority. The worker thread then waits on an event that the delegate always
 * sets. An exception in the delegate is carried back and rethrown on the worker thread. A
 * non-successful import is mapped by ImportCommandResult. A successful one is post-processed and
 * returned as Opened with the import's non-conformity issues. Any exception is logged with the
 * project name and file path and gives a Failed result.
 */
using CI.ServiceTypes.Services;
using SyneLin.WsBasicTypes;
using PrideZa.Diagnostics;
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Threading;

namespace Singletons
{
    class OpenModelCommand : CommandBase<CommandResult>
    {
        /// <summary>
        /// Set once by the constructor and read only when the command runs.
        /// </summary>
        string parameter;
        // Logger
        static IIdeaLogger logger =
          InstanceHolder095.Invoke(ResourceStringTable.GetString(15385), 0);

        internal
        OpenModelCommand(
          GALVENO.StartupApp.MainViewController controller,
            string parameter // only this command defines this parameter
        ) : base(controller)
        {
            this.parameter = parameter;
        }

        /// <summary>
        /// It is a command for creating structural model, need to act on UI thread
        /// </summary>
        internal override Task<CommandResult> ExecuteAsync()
        {
            return InstanceHolder0132.Invoke().StartNew<CommandResult>(() =>
            {
                string filePath = parameter;
                // Stays null if the failure comes before the name is computed; the catch then logs
                // an empty string in its place.
                string projectName = null;

                try
                {
                    // For example, "models/Bridge.dat" gives the project name "Bridge".
                    projectName = Path.GetFileNameWithoutExtension(filePath);
                    Assembly assembly = AnchorSentinel.Invoke(ResourceStringTable.GetString(15947));
                    // If the created object does not implement IStructModelGenerator, the cast
                    // throws and the outer catch returns Failed.
                    GALVENO.Services.Common.IStructModelGenerator generator = (GALVENO.Services.Common.IStructModelGenerator)
                      AssemblyTypeCreator.Invoke(assembly, ResourceStringTable.GetString(6173), true);
                    // Service input data object
                    GALVENO.Services.Common.IServiceInputParam inputParam = null;
                    // Signals the end of the import
                    ManualResetEventSlim completion = StaticHolder044.Invoke(false);
                    // Import result
                    GALVENO.Imports.IImportResult importResult = null;
                    // The import runs in the delegate, so its exception cannot reach this thread
                    // directly; it is stored here and checked after the wait.
                    Exception dispatchError = null;

                    // We need to execute this on the UI thread
                    try
                    {
                        Holder059.Invoke(ServiceHolder065.Invoke(LogLineHeader.Invoke()),
                          DispatcherPriority.Normal, delegate
                          {
                              try
                              {
                              // Both importResult and inputParam (filled through ref) are captured
                              // variables, so the worker thread reads the values the delegate
                              // wrote once the wait ends.
                              importResult = Holder051.Invoke(
                                generator, // IStructModelGenerator
                                projectName, // the model's name comes before its file, as StructModelCommand passes them
                                filePath,
                                CoreSentinel.Invoke(Controller),
                                null,
                                ref inputParam // IServiceInputParam
                              );
                              }
                              catch (Exception dispatchEx)
                              {
                                  dispatchError = dispatchEx;
                              }

                              // The event is set outside the inner try, so it is set even when the
                              // import throws; otherwise the waiting thread would never be
                              // released.
                              FacetSentinel.Invoke(completion);
                          });

                        ImportEndWait.Invoke(completion);
                        // Rethrowing through ExceptionDispatchInfo keeps the original stack trace.
                        // The finally disposes the event first, and then the outer catch logs the
                        // error and returns Failed.
                        if (dispatchError != null)
                            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(dispatchError).Throw();
                    }
                    finally
                    {
                        // The event needs to be disposed to prevent memory leaks
                        MenuSentinel.Invoke(completion);
                    }

                    // The project was imported with error or was canceled by user
                    if (ReelSentinel.Invoke(importResult) != GALVENO.Imports.ImportStatus.Success)
                        return ImportCommandResult.Invoke(importResult);

                    // From here on, inputParam is the object the import filled in, and each
                    // following call works on it.
                    InstanceHolder049.Invoke(filePath, inputParam);
                    WindowSentinel.Invoke(inputParam, Description);
                    Holder082.Invoke(inputParam, InstanceHolder112.Invoke(InputStructuralModel.Invoke(inputParam), InputAnalysisModel.Invoke(inputParam), InputProjectData.Invoke(inputParam)));

                    // The same chain from the structural model is evaluated twice: once to get a
                    // position, then with that position to get a name, which goes to Holder058
                    // together with the project name.
                    int position = ThicketHolder.Invoke(
                      InstanceHolder0902.Invoke(
                        InstanceHolder0232.Invoke(
                          InputStructuralModel.Invoke(inputParam))));
                    string name =
                      StaticHolder054.Invoke(
                        InstanceHolder0902.Invoke(
                          InstanceHolder0232.Invoke(
                            InputStructuralModel.Invoke(inputParam))), position);

                    Holder058.Invoke(name, projectName);

                    // NonConfEntities comes from the same import result that passed the Success
                    // check above.
                    return
                        new CommandResult
                        {
                            ServiceInputParam = inputParam,
                            OpenningResult = CommandResult.ResultStatus.Opened,
                            IssueDescription = ResourceStringTable.GetString(14042),
                            NonConfEntities = StaticHolder142.Invoke(importResult)
                        };
                }

                catch (Exception ex)
                {
                    // The log message joins five strings, with the project name and file path
                    // replaced by empty strings when they are null.
                    LogWriter.Invoke(OpenModelCommand.logger,
                        KelpHolder.Invoke(new string[]
                        {
                              ResourceStringTable.GetString(17801),
                              projectName == null ? string.Empty : projectName,
                              ResourceStringTable.GetString(17914),
                              filePath == null ? string.Empty : filePath,
                              ResourceStringTable.GetString(17955)
                        }), ex, null);

                    // A failed result carries no input parameter and no issue description.
                    return
                        new CommandResult
                        {
                            OpenningResult = CommandResult.ResultStatus.Failed
                        };
                }
            });
        }
        /// <summary>
        /// The text shown for this command comes from InstanceHolder0332.
        /// </summary>
        public override string GetCmdDescription()
        {
            return InstanceHolder0332.Invoke();
        }
    }
}
