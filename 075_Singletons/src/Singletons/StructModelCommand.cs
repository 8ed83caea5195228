/*
 * Runs a struct-model import as a command and returns a CommandResult marked Cancelled, Failed or
 * Success. The import delegate loads a generator from an assembly and hands the generator call to
 * a dispatcher. The calling thread then blocks on a ManualResetEventSlim and reads the import
 * result, input parameter and any error back through captured locals. A non-success import status
 * is converted and returned as is; otherwise the input parameter, description and file path are
 * applied and a success result is built. Any exception is logged with the file path and model name
 * and becomes a Failed result.
 */
#pragma warning disable 109
using System;
using System.Reflection;
using System.Threading;
using System.Windows.Threading;
using GALVENO.StartupApp;

namespace Singletons {
    internal class StructModelCommand : CommandBase<CommandResult> {
        /// <summary>
        /// Set once in the constructor and passed through a helper into the generator call that
        /// runs on the dispatcher.
        /// </summary>
        private string sourceId;
        internal StructModelCommand(GALVENO.StartupApp.MainViewController controller, string sourceId) : base(controller) {
            this.sourceId = sourceId;
        }
        /// <summary>
        /// Static, so every instance of the command shares this one logger, created when the type
        /// is first initialized.
        /// </summary>
        private static PrideZa.Diagnostics.IIdeaLogger logger = InstanceHolder095.Get(ResourceStringTable.GetString(13608), default(PrideZa.Diagnostics.LoggerCreationOptions));
        public override string GetCmdDescription() {
            return InstanceHolder1292.Get();
        }
        #pragma warning disable 109
        protected override System.Func<CommandResult> CreateCancelledAction() {
            // Builds a new result each time the delegate runs, so callers never share a cancelled
            // result object.
            return () => {
                #pragma warning restore 109
                CommandResult e = new CommandResult();
                InstanceHolder0932.Invoke(e, CommandResult.ResultStatus.Cancelled);
                return e;
            };
        }
        protected override System.Func<CommandResult> CreateImportAction(string modelName, string filePath, string description) {
            return () => {
                try {
                    System.Reflection.Assembly generatorAssembly = AnchorSentinel.Get(ResourceStringTable.GetString(18242));
                    // A new generator instance is created on every import call, so no generator
                    // state carries over between imports.
                    GALVENO.Services.Common.IStructModelGenerator structModelGenerator = (GALVENO.Services.Common.IStructModelGenerator)InstanceCreator.Invoke(generatorAssembly, ResourceStringTable.GetString(18267), true);
                    // These locals are assigned inside the dispatched delegate and read only after
                    // the wait, so they stay null unless the delegate sets them.
                    GALVENO.Services.Common.IServiceInputParam inputParam = null;
                    System.Threading.ManualResetEventSlim doneSignal = StaticHolder044.Get(false);
                    GALVENO.Imports.IImportResult importResult = null;
                    System.Exception dispatchError = null;
                    try {
                        // Dispatch synchronous so we can collect information from the dispatcher
                        var dispatcher = ServiceHolder065.Invoke(LogLineHeader.Get());
                        System.Windows.Threading.DispatcherOperation operation = Holder059.Invoke(dispatcher, System.Windows.Threading.DispatcherPriority.Normal, new System.Threading.ThreadStart(() => {
                            // The catch stores the exception instead of letting it escape on the
                            // dispatcher thread, so the signal call below still runs and the
                            // waiting thread is released.
                            try {
                                // inputParam is passed by ref, so the generator may replace it,
                                // and the outer code sees the new value through the closure.
                                importResult = Holder051.Invoke(structModelGenerator, modelName, filePath, CoreSentinel.Invoke(sourceId), null, ref inputParam);
                            } catch (System.Exception dispatchEx) {
                                dispatchError = dispatchEx;
                            }
                            FacetSentinel.Invoke(doneSignal);
                        }));
                        // Wait for the operation to complete
                        WaitHolder.Invoke(doneSignal);
                        if (dispatchError != null) {
                            // ExceptionDispatchInfo rethrows with the original stack trace on this
                            // thread, where the outer catch logs it and returns Failed.
                            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(dispatchError).Throw();
                        }
                    } finally {
                        // Runs on both the normal path and the rethrow path.
                        MenuSentinel.Invoke(doneSignal);
                    }
                    // A non-success status returns early and skips every step below, where
                    // inputParam may still be null.
                    if (ReelSentinel.Invoke(importResult) != GALVENO.Imports.ImportStatus.Success) {
                        return ImportResultConverter.Convert(importResult);
                    }
                    InstanceHolder049.Get(modelName, inputParam);
                    WindowSentinel.Invoke(inputParam, description);
                    Holder082.Invoke(inputParam, InstanceHolder112.Get(ModelDataHolder.Invoke(inputParam), ResultDataHolder.Invoke(inputParam), SettingsDataHolder.Invoke(inputParam)));
                    int itemIndex = ThicketHolder.Invoke(InstanceHolder0902.Invoke(InstanceHolder0232.Invoke(ModelDataHolder.Invoke(inputParam))));
                    Holder058.Invoke(StaticHolder054.Invoke(InstanceHolder0902.Invoke(InstanceHolder0232.Invoke(ModelDataHolder.Invoke(inputParam))), itemIndex), filePath);
                    CommandResult result = new CommandResult();
                    ServiceHolder055.Invoke(result, inputParam);
                    InstanceHolder0932.Invoke(result, CommandResult.ResultStatus.Success);
                    GlowSentinel.Invoke(result, ResourceStringTable.GetString(18376));
                    Holder069.Invoke(result, StaticHolder142.Invoke(importResult));
                    return result;
                } catch (System.Exception ex) {
                    // Null file paths and model names are replaced with empty strings so that no
                    // part of the log message is null.
                    LogWriter.Invoke(logger, KelpHolder.Get(new string[]{ResourceStringTable.GetString(18395), filePath == null ? string.Empty : filePath, ResourceStringTable.GetString(17914), modelName == null ? string.Empty : modelName, ResourceStringTable.GetString(17955)}), ex, null);
                    CommandResult failed = new CommandResult();
                    InstanceHolder0932.Invoke(failed, CommandResult.ResultStatus.Failed);
                    return failed;
                }
            };
        }
    }
}
