/*
 * Checks and reserves a license, then reads command-line keywords to pick one action: launch an
 * external server executable, open a missing-items report, open a modal wizard over the live Tekla
 * model, or build an export strategy and start it. StartApp handles the server-launch keyword in
 * the first argument and logs failures from ExportConnections, which scans all arguments into
 * flags before choosing a path. The two static dialog callbacks receive an owner window from
 * IdeaWindowTools. License failures are shown and swallowed, while other exceptions are shown,
 * logged and rethrown.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Interop;
using Tekla.Structures.Model;
using SyneLin.Controls;
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using SyneLin.ConversionSupportUI;
using PrideZa.Diagnostics;
using PrideZa.ConProjectManager;
using SyneLin.TeklaLink;

namespace SyneLin.TeklaCBFEM
{
    /// <summary>
    /// Simple interface for exporting of Tekla project into PrideZa Connection
    /// </summary>
    public class IdeaConnectionExport
    {
        #region Logger
        /// <summary>
        /// Static logger created once per process and keyed by this type's full name.
        /// </summary>
        private static IIdeaLogger _logger = LoggerFactory.CreateLogger(typeof(IdeaConnectionExport).FullName, default(LoggerCreationOptions));
        #endregion

        public static bool ResourcesInitialized = false;

        private void StartApp(string[] args)
        {
            // Compared case-insensitively against the first argument only; on a match no license
            // check or export runs.
            var strMyModule = "ISA R40-10";
            if (args != null && args.Length > 0 && args[0].Equals(strMyModule, StringComparison.InvariantCultureIgnoreCase))
            {
                // Built from the per-user LICENSEDIR variable; if it is unset, string
                // concatenation treats the null as empty and the path becomes rooted at the
                // current drive.
                string pathValidModule = Environment.GetEnvironmentVariable("LICENSEDIR", EnvironmentVariableTarget.User) + @"\IdeaConnectionServer.exe";
                if (File.Exists(pathValidModule))
                {
                    // Disposing the Process object only releases its handle, so the started server
                    // keeps running after this method returns.
                    using (Process proc = new Process())
                    {
                        ProcessStartInfo startInfo = new ProcessStartInfo(pathValidModule);
                        proc.StartInfo = startInfo;
                        proc.Start();
                    }
                }
                else
                {
                    MessageBox.Show("File not found: " + pathValidModule);
                }
                return;
            }

            // ExportConnections handles ApplicationException itself, so only the other exceptions
            // it rethrows reach this catch, where they are logged and not propagated further.
            try
            {
                _logger.Debug("Export of connections started", null);
                ExportConnections(args);
                _logger.Debug("Export of connections finished", null);
            }
            catch (Exception error)
            {
                _logger.Error("Export of connections failed", error, null);
            }
        }

        /// <summary>
        /// Open wizard for exporting of Tekla project structures in to PrideZa Connection
        /// </summary>
        /// <param name="args"></param>
        internal void ExportConnections(string[] args)
        {
            object licenseResult = null;
            try
            {
                // The seat status is checked first, before the named-pipe reservation below.
                SeatStatusHelper.CheckSeatStatus(LicenseObjectFactory.CreateInstance<ISeatStatusProvider>(), null);

                // try to reserve valid license
                RSNamePipeWrapper.LicenseIPC(Process.GetCurrentProcess().Handle, 1035, ref licenseResult);

                // A null or zero result means no license was reserved; the catch below shows this
                // ApplicationException's message and does not rethrow it.
                if (licenseResult == null || (uint)licenseResult == 0u)
                {
                    ApplicationException exc = new ApplicationException("Invalid licence.");
                    throw exc;
                }

                _logger.Debug("License reserved. " + Assembly.GetExecutingAssembly().GetName().ToString(), null);

                bool plus = false;
                bool gettingModel = false;
                bool beta = false;
                bool noInternal = false;
                String temp = string.Empty;

                // Defaults to 0; onlyConvert sets 1 and PREVIEW sets 2, and when both appear the
                // later argument wins.
                int conversionType = 0;

                // Every element is scanned, including the program path that
                // Environment.GetCommandLineArgs puts first. Flags accumulate, but GETLICENCE and
                // the server keyword end the method when reached, so any arguments after them are
                // ignored.
                for (int i = 0; i < args.Length; i++)
                {
                    if (args[i].Equals("true", StringComparison.InvariantCultureIgnoreCase))
                    {
                        beta = true;

                    }
                    else if (args[i].Equals("onlyConvert", StringComparison.InvariantCultureIgnoreCase))
                    {
                        conversionType = 1;
                    }
                    else if (args[i].Equals("GETMODEL", StringComparison.InvariantCultureIgnoreCase))
                    {
                        gettingModel = true;
                    }
                    else if (args[i].Equals("PREVIEW", StringComparison.InvariantCultureIgnoreCase))
                    {
                        conversionType = 2;
                    }
                    else if (args[i].Equals("IMPORT", StringComparison.InvariantCultureIgnoreCase))
                    {
                        plus = true;
                        // Takes the next argument as the value, or empty when IMPORT is last; for
                        // example {"IMPORT","x"} gives temp "x". That value is still tested as a
                        // keyword on the next iteration.
                        temp = i + 1 < args.Length ? args[i + 1] : string.Empty;
                    }
                    else if (args[i].Equals("OK", StringComparison.InvariantCultureIgnoreCase))
                    {
                        noInternal = true;
                    }
                    else if (args[i].Equals("GETLICENCE", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Opens the export wizard modally and skips strategy selection entirely.
                        IdeaWindowTools.OpenDialogModal<object>(OpenExportWizard, null);
                        return;
                    }
                    else if (args[i].Equals("ISA R40-10", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Same launch as in StartApp, but here the keyword may appear at any
                        // position.
                        string pathValidModule = Environment.GetEnvironmentVariable("LICENSEDIR", EnvironmentVariableTarget.User) + @"\IdeaConnectionServer.exe";
                        if (File.Exists(pathValidModule))
                        {
                            using (Process proc = new Process())
                            {
                                ProcessStartInfo startInfo = new ProcessStartInfo(pathValidModule);
                                proc.StartInfo = startInfo;
                                proc.Start();
                            }
                        }
                        else
                        {
                            MessageBox.Show("File not found: " + pathValidModule);
                        }
                        return;
                    }

                }

                // OK takes priority over every strategy flag, and only the missing-items report
                // opens.
                if (noInternal)
                {
                    IdeaWindowTools.OpenDialog<object>(OpenMissingItemsReport);
                    return;
                }

                // Precedence is GETMODEL, then IMPORT, otherwise a strategy over a new active
                // model using the conversion type and beta flag.
                ExportStrategy exportStrategy = null;
                if (gettingModel)
                {
                    exportStrategy = ExportStrategyFactory.CreateByIdeaID(conversionType);
                }
                else if (plus)
                {
                    exportStrategy = ExportStrategyFactory.CreateFutureExportStrategy(temp);
                }
                else
                {
                    exportStrategy = ExportStrategyFactory.Create(ExportHelper.NewActiveModel(), conversionType, beta);
                }
                // A null strategy from the factory leaves nothing started.
                if (exportStrategy != null)
                {
                    exportStrategy.StartApp();
                }

            }
            catch (ApplicationException ex)
            {
                MessageBox.Show(RSClientConnection.GetExceptionMessage(ex));
                LogWrapper.LogOut(RSClientConnection.GetExceptionMessage(ex));
            }
            catch (Exception ex)
            {
                // The message comes from the innermost exception, but the original exception is
                // the one rethrown.
                Exception innerException = ExceptionHelper.GetInnerException(ex);
                MessageBox.Show(RSClientConnection.GetExceptionMessage(innerException));
                LogWrapper.LogOut(RSClientConnection.GetExceptionMessage(innerException));
                throw;
            }
        }

        /// <summary>
        /// Returns null because the caller ignores the dialog's result.
        /// </summary>
        private static object OpenMissingItemsReport(Window owner)
        {
            MissingItemsReport.OpenDialogWnd(MissingItemsReport.TeklaID, owner);
            return null;
        }

        /// <summary>
        /// Requires an open Tekla Structures model connection; without one it throws
        /// ApplicationException before any view model is created.
        /// </summary>
        private static object OpenExportWizard(Window owner, object parameter)
        {
            Model model = new Model();
            if (!model.GetConnectionStatus())
            {
                throw new ApplicationException("Connection to Tekla Structures model was not established. Please, open some Tekla Structures model and run this application again. ");
            }
            // The view model is disposed when this block exits after ShowDialog returns.
            using (TeklaProjectConnectionsVM itemVM = new TeklaProjectConnectionsVM(model, model.GetInfo(), ButtonsEmum.Select))
            {
                var task = itemVM.StartIdeaController();
                var itemController = itemVM.IdeaConController;
                // Passed as zero when no owner window is given.
                IntPtr windowHandle = IntPtr.Zero;

                if (owner != null)
                {
                    // EnsureHandle creates the Win32 handle even if the owner has not been shown
                    // yet.
                    windowHandle = new WindowInteropHelper(owner).EnsureHandle();
                }

                bool succeeded = false;
                // The callback copies the wizard's nullable result into succeeded only when it has
                // a value.
                var dialog = itemController.CreateDialog(windowHandle, (wizardArgs) =>
                {
                    if (wizardArgs.Result != null)
                    {
                        succeeded = wizardArgs.Result.Value;
                    }
                });

                // The dialog is registered with the view model before it is shown.
                itemVM.SetMainDialog(dialog);
                dialog.ShowDialog(false, false, false);
            }
            return null;
        }
    }
}
