/*
 * Loads a model as a command task. ExecuteAsync starts LoadModel through the factory returned by
 * InstanceHolder0132.Call(). LoadModel asks ModelReaderHolder for an IServiceInputParam using the
 * file name, the argument and a controller-derived value. A non-null result is tagged with a value
 * from Holder042.Call(fileName), may trigger an information message box, and is returned with
 * status Loaded. A null result or an IdeaException gives a Failed result.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using CI.Analytics;
using CI.Analytics.Types;
using CI.ApplicationServices.MainProject;
using CI.ApplicationServices.Overview;
using GALVENO.Services.BasicTypes;
using GALVENO.Services.Common;
using GALVENO.Services.Common.NodeEditor;
using GALVENO.Services.Common.Setup;
using GALVENO.Services.ConSetup;
using GALVENO.Services.DEVELOPMENT;
using GALVENO.Services.EquilibriumData2D;
using GALVENO.StartupApp;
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
    internal class ModelLoadTask : CommandBase<CommandResult>
    {
        /// <summary>
        /// Passed unchanged to ModelReaderHolder.Call, and also to Holder042.Call when tagging the
        /// loaded input.
        /// </summary>
        string fileName;

        /// <summary>
        /// Passed unchanged to ModelReaderHolder.Call.
        /// </summary>
        string argument;

        internal ModelLoadTask(MainViewController controller, string fileName, string argument) : base(controller)
        {
            this.fileName = fileName;
            this.argument = argument;
        }

        internal override Task<CommandResult> ExecuteAsync()
        {
            // The whole load, including any message box shown by LoadModel, runs inside the
            // started task's delegate.
            return InstanceHolder0132.Call().StartNew<CommandResult>(new Func<CommandResult>(LoadModel));
        }

        public override string GetCmdDescription()
        {
            return TableSentinel.Call();
        }

        CommandResult LoadModel()
        {
            try
            {
                // A null return counts as failure: it yields a Failed result with no payload and
                // no message.
                IServiceInputParam inputParam = ModelReaderHolder.Call(fileName, argument, CoreSentinel.Invoke(Controller));
                if (inputParam != null)
                {
                    WindowSentinel.Invoke(inputParam, Holder042.Call(fileName));
                    // The InputDataHolder, Holder132 chain is evaluated again for each use. The
                    // message box appears only when Holder057 returns true for that value and
                    // SingletonHolder12.Call returns false for the Holder020 value, which is also
                    // the message text.
                    if (Holder057.Invoke(Holder132.Invoke(InputDataHolder.Invoke(inputParam))))
                    {
                        if (!SingletonHolder12.Call(Holder020.Invoke(Holder132.Invoke(InputDataHolder.Invoke(inputParam)))))
                        {
                            StaticHolder125.Call(Holder020.Invoke(Holder132.Invoke(InputDataHolder.Invoke(inputParam))), ResourceStringTable.Get(16734), MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        }
                    }

                    // The box is informational only, so the Loaded result is returned whether or
                    // not it was shown.
                    CommandResult loaded = new CommandResult();
                    ServiceHolder055.Invoke(loaded, inputParam);
                    InstanceHolder0932.Invoke(loaded, CommandResult.ResultStatus.Loaded);
                    return loaded;
                }

                CommandResult failed = new CommandResult();
                InstanceHolder0932.Invoke(failed, CommandResult.ResultStatus.Failed);
                return failed;
            }
            catch (CI.Common.IdeaException ex)
            {
                CommandResult error = new CommandResult();
                InstanceHolder0932.Invoke(error, CommandResult.ResultStatus.Failed);
                GlowSentinel.Invoke(error, ExceptionDetailsFormatter.Invoke(ex));
                return error;
            }
        }
    }
}
