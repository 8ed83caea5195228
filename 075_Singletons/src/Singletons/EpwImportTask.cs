/*
 * Runs an import as a command task. ExecuteAsync settles the file path on the calling thread
 * first: it may ask the user for a file with an open-file dialog, and it may ask for Yes/No
 * confirmation about a derived target path. Either prompt can end the command early with a
 * Cancelled or NoResult result. Otherwise it starts ImportWorkItem.Import through the factory
 * returned by InstanceHolder0132.Call(). Import turns the outcome of Holder138.Invoke into a
 * CommandResult.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using CI.Analytics;
using CI.Analytics.Types;
using CI.ApplicationServices.MainProject;
using CI.ApplicationServices.Overview;
using GALVENO.Imports;
using GALVENO.Services.BasicTypes;
using GALVENO.Services.Common;
using GALVENO.Services.Common.NodeEditor;
using GALVENO.Services.Common.Setup;
using GALVENO.Services.ConSetup;
using GALVENO.Services.DEVELOPMENT;
using GALVENO.Services.EquilibriumData2D;
using GALVENO.StartupApp;
using GALVENO.StartupApp.ImportFromEpw;
using GALVENO.StartupApp.MainAppCommands;
using GALVENO.StartupApp.Services.Common;
using GALVENO.UI.CommonUI.Commands;
using GALVENO.UI.CommonUI.Services;
using GALVENO.UI.Services;
using GALVENO.UI.StructModelIntegration.Controls.Common;
using GALVENO.UI.StructModelIntegration.Controls.CrossSelect;
using GALVENO.UI.StructModelIntegration.Controls.CrossSelect.Loads;
using GALVENO.UI.StructModelIntegration.Controls.CrossSelect.Resources;
using GALVENO.UI.StructModelIntegration.Controls.CrossSelect.Structure;
using PrideZa.Diagnostics;
using Microsoft.Win32;

namespace Singletons
{
    internal class EpwImportTask : CommandBase<CommandResult>
    {
        /// <summary>
        /// Carries the owning task and the chosen path into the started delegate; ExecuteAsync sets
        /// both before StartNew, and filePath is either fileName or the dialog's choice.
        /// </summary>
        private sealed class ImportWorkItem
        {
            public EpwImportTask owner;

            public string filePath;

            internal CommandResult Import()
            {
                try
                {
                    EpwModelGenerator importModel = Holder063.Call();
                    // Starts as null and is filled through the ref argument of Holder138.Invoke;
                    // it is attached to the result only on the success path.
                    IServiceInputParam inputParam = null;
                    IImportResult importResult = Holder138.Invoke(importModel, Holder015.Invoke(owner.Controller), filePath, CoreSentinel.Invoke(owner.Controller), owner.importParameter, ref inputParam);
                    // Any status other than ImportStatus.Success returns early through
                    // ImportResultHolder.ToCommandResult, so inputParam is not attached in that
                    // case.
                    if (ReelSentinel.Invoke(importResult) != ImportStatus.Success)
                    {
                        return ImportResultHolder.ToCommandResult(importResult);
                    }
                    var result = new CommandResult();
                    ServiceHolder055.Invoke(result, inputParam);
                    InstanceHolder0932.Invoke(result, CommandResult.ResultStatus.Success);
                    return result;
                }
                catch (System.Exception ex)
                {
                    // Exceptions raised in the try block are logged with the shared Logger and
                    // become a Failed result with a null payload instead of being rethrown.
                    LogWriter.Invoke(EpwImportTask.Logger, ResourceStringTable.Get(17569), ex, null);
                    var failed = new CommandResult();
                    GlowSentinel.Invoke(failed, InstanceHolder117.Call());
                    ServiceHolder055.Invoke(failed, null);
                    InstanceHolder0932.Invoke(failed, CommandResult.ResultStatus.Failed);
                    return failed;
                }
            }
        }

        /// <summary>
        /// Passed unchanged to Holder138.Invoke during the import.
        /// </summary>
        object importParameter;

        /// <summary>
        /// Initial path; when SingletonHolder12.Call returns true for it, the path comes from the
        /// open-file dialog instead.
        /// </summary>
        string fileName;

        /// <summary>
        /// Static, so one logger is shared by all instances and created when the type initializes.
        /// </summary>
        static IIdeaLogger Logger = InstanceHolder095.Call(ResourceStringTable.Get(15385), LoggerCreationOptions.Default);

        internal EpwImportTask(MainViewController controller, object importParameter, string fileName) : base(controller)
        {
            this.importParameter = importParameter;
            this.fileName = fileName;
        }

        internal override Task<CommandResult> ExecuteAsync()
        {
            var workItem = new ImportWorkItem();
            workItem.owner = this;
            InstanceHolder0432.Invoke(Logger, ResourceStringTable.Get(16386), null);
            workItem.filePath = fileName;
            // When this check is true the user picks the file; if IconSentinel.Call returns false
            // for the dialog result, the command ends with Cancelled and no import runs.
            if (SingletonHolder12.Call(fileName))
            {
                OpenFileDialog dialog = Marker23.Call();
                InstanceHolder0672.Invoke(dialog, ResourceStringTable.Get(16457));
                ServiceHolder087.Invoke(dialog, 1);
                JettyHolder.Invoke(dialog, false);
                bool? dialogResult = InstanceHolder1352.Invoke(dialog);
                if (!IconSentinel.Call(ref dialogResult))
                {
                    // The Cancelled factory delegate is created on first use and reused on later
                    // calls; the started task only builds the result.
                    return InstanceHolder0132.Call().StartNew<CommandResult>(EpwImportTask.DelegateCache.cancelledResultFactory ?? (EpwImportTask.DelegateCache.cancelledResultFactory = new System.Func<CommandResult>(EpwImportTask.DelegateCache.Instance.CreateCancelledResult)));
                }
                workItem.filePath = FileNameHolder.Invoke(dialog);
            }
            // targetPath is derived from the chosen file path and used only for the check and
            // message below; the import itself still reads workItem.filePath.
            var targetPath = InstanceHolder083.Call(KeySentinel.Call(workItem.filePath), ResourceStringTable.Get(32), Holder042.Call(workItem.filePath));
            targetPath = NettleHolder.Call(targetPath, ResourceStringTable.Get(16502));
            // When ServiceHolder142.Call returns false for targetPath, a Yes/No prompt names it;
            // No ends with NoResult, and Yes falls through to the import.
            if (!ServiceHolder142.Call(targetPath))
            {
                var message = StaticHolder037.Call(ResourceStringTable.Get(16511), targetPath);
                if (ServiceHolder104.Call(message, ResourceStringTable.Get(16715), MessageBoxButton.YesNo) == MessageBoxResult.No)
                {
                    return InstanceHolder0132.Call().StartNew<CommandResult>(EpwImportTask.DelegateCache.noResultFactory ?? (EpwImportTask.DelegateCache.noResultFactory = new System.Func<CommandResult>(EpwImportTask.DelegateCache.Instance.CreateNoResult)));
                }
            }
            // Both prompts above have already finished on the calling thread, so only Import runs
            // inside the started task.
            return InstanceHolder0132.Call().StartNew<CommandResult>(new System.Func<CommandResult>(workItem.Import));
        }

        public override string GetCmdDescription()
        {
            return InstanceHolder0712.Call();
        }

        [System.Serializable]
        internal sealed class DelegateCache
        {
            public static readonly EpwImportTask.DelegateCache Instance = new EpwImportTask.DelegateCache();
            public static Func<CommandResult> cancelledResultFactory;
            public static Func<CommandResult> noResultFactory;

            /// <summary>
            /// Builds a result with no payload; only its status is set.
            /// </summary>
            internal CommandResult CreateCancelledResult()
            {
                var result = new CommandResult();
                InstanceHolder0932.Invoke(result, CommandResult.ResultStatus.Cancelled);
                return result;
            }

            internal CommandResult CreateNoResult()
            {
                var result = new CommandResult();
                InstanceHolder0932.Invoke(result, CommandResult.ResultStatus.NoResult);
                return result;
            }
        }
    }
}
