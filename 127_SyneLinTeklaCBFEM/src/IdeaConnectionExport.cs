/*
 * Reads command-line switches and runs one of several modes: it starts an installer named by a
 * user environment variable, opens a modal connection-selection wizard, opens a missing-items
 * report, or builds an export strategy and passes it to TeklaConnectionsExporter.Export.
 * EnsureResourcesInitialized handles the reset switch first and otherwise delegates to
 * ExportConnections, logging any exception that escapes. ExportConnections checks the license
 * before parsing, then reads every switch before it chooses a mode. Errors are reported as stack
 * traces through both TeklaTools and OutputDialogWindow.
 */
using CI.BasicTypes;
using SyneLin.WsBasicTypes;
using SyneLin.Controls;
using SyneLin.ConversionSupportUI;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Model;
using SyneLin.TeklaLink;
using PrideZa.ConProjectManager;
using PrideZa.ConProjectManager.ConFileDatabase;
using PrideZa.Diagnostics;
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Model = Tekla.Structures.Model;

namespace SyneLin.TeklaCBFEM
{
	public partial class IdeaConnectionExport
	{
		/// <summary>
		/// Static, so every instance writes to the same log file, named by
		/// Constants.ConnectionApp_LogFile.
		/// </summary>
		private static IIdeaLogger _logger = PrideZa.Diagnostics.LoggerProvider.CreateLogger(Constants.ConnectionApp_LogFile, LoggerCreationOptions.None);

		public IdeaConnectionExport()
		{
		}
        public static bool ResourcesInitialized = false;
		/// <summary>
		/// Only args[0] is checked for the reset switch; null or empty args go straight to the
		/// guarded export.
		/// </summary>
		private void EnsureResourcesInitialized(string[] args)
		{

			if (args != null && args.Length > 0 && args[0].Equals("--resetresources", StringComparison.InvariantCultureIgnoreCase))
			{
				// The installer path comes from the user-level "PrideZaConnection" variable; when
				// it is unset, File.Exists gets null, returns false, and the message shows no
				// path.
				string prideza_connection = Environment.GetEnvironmentVariable("PrideZaConnection", EnvironmentVariableTarget.User);
				if (File.Exists(prideza_connection))
				{
					// Disposing the Process object only releases its handle; the started installer
					// keeps running.
					using (Process p = new Process())
					{
						ProcessStartInfo info = new ProcessStartInfo(prideza_connection);
						p.StartInfo = info;
						bool res = p.Start();
					}
				}
				else
				{
					TeklaTools.ShowMessage("UnableToFindInstallator:" + prideza_connection);
				}
				return;
			}

			// Any exception that ExportConnections rethrows is logged here and not passed to the
			// caller.
			try
			{
				_logger.Info("Resources intialization...", null);

				  ExportConnections(args);
				
				_logger.Info("Resources intialized", null);

			}
			catch(Exception ex)
			{
                _logger.Error("Error when initializa resources", ex, null);
            }
		}

		internal void ExportConnections(string[] args)
		{
			try
			{
				// Runs before any switch is parsed, so it precedes every mode, including
				// --exportone and --resetresources.
				this.EnsureLicense();

				_logger.Info("Current thread:" + System.Threading.Thread.CurrentThread.ManagedThreadId, null);

				bool bFileContainer = false;
				bool bCrossSectionsNewType = false;
				bool bCrossSectionsShortType = false;
				bool bShowMissingItems = false;

				string fullPathContainer = "";

				// 0 by default, 1 for --logCS, 2 for --logCS2; when both switches appear, the
				// later one wins.
				int standard = 0;

				SyneLin.TeklaLink.ExportStrategy stratgy = null;

				// Matching ignores case, and unknown arguments are skipped, so the executable path
				// from GetCommandLineArgs is harmless. Example:
				// {"app.exe","--logCS2","--mergeIDEAStCconProject2"} gives standard 2 and
				// bCrossSectionsNewType true, so CreateStrategy(2) is used.
				for (int argIndex = 0; argIndex < args.Length; argIndex++)
				{
					string arg = args[argIndex];
					if (arg.Equals("--mergeIDEAStCconProject", StringComparison.InvariantCultureIgnoreCase))
					{
						bCrossSectionsShortType = true;
					}
					else if (arg.Equals("--logCS", StringComparison.InvariantCultureIgnoreCase))
					{
						standard = 1;
					}
					else if (arg.Equals("--mergeIDEAStCconProject2", StringComparison.InvariantCultureIgnoreCase))
					{
						bCrossSectionsNewType = true;
					}
					else if (arg.Equals("--logCS2", StringComparison.InvariantCultureIgnoreCase))
					{
						standard = 2;
					}
					else if (arg.Equals("--fileContaner", StringComparison.InvariantCultureIgnoreCase))
					{
						// The path is the next argument, and that argument is then read again as a
						// switch; when "--fileContaner" is the last argument it is ignored.
						if (argIndex + 1 < args.Length)
						{
							bFileContainer = true;
							fullPathContainer = args[argIndex + 1];
						}
					}
					else if (arg.Equals("--manual", StringComparison.InvariantCultureIgnoreCase))
					{
						bShowMissingItems = true;
					}
					else if (arg.Equals("--exportone", StringComparison.InvariantCultureIgnoreCase))
					{
						object res = IdeaWindowTools.OpenDialogModal<object>(TeklaProjectConnections, null);
						return;
					}
					else if (arg.Equals("--resetresources", StringComparison.InvariantCultureIgnoreCase))
					{
						string prideza_connection = Environment.GetEnvironmentVariable("PrideZaConnection", EnvironmentVariableTarget.User);
						if (File.Exists(prideza_connection))
						{
							using (Process p = new Process())
							{
								ProcessStartInfo info = new ProcessStartInfo(prideza_connection);
								p.StartInfo = info;
								bool res = p.Start();
							}
						}
						else
						{
							TeklaTools.ShowMessage("UnableToFindInstallator:" + prideza_connection);
						}
						return;
					}
				}

				// After the loop, --manual takes precedence, then --mergeIDEAStCconProject2, then
				// --fileContaner; otherwise the Tekla strategy is built from the active work
				// plane.
				if (bShowMissingItems)
				{
					object res = IdeaWindowTools.OpenDialog<object>(ShowTeklaMissingItemsReport);
					return;
				}

				if (bCrossSectionsNewType)
				{
					stratgy = CreateStrategy(standard);
				}
				else if (bFileContainer)
				{
					stratgy = CreateStrategy(fullPathContainer);
				}
				else
				{
					stratgy = new TeklaExportStrategy(Tekla.Structures.Model.Operations.Operation.GetActiveWorkPlaneHandler(), standard, bCrossSectionsShortType);
				}

				// Nothing is exported when the chosen CreateStrategy overload returns null.
				if (stratgy != null)
				{
					TeklaConnectionsExporter.Export(stratgy);
				}
			}
			catch (ApplicationException ex)
			{
				TeklaTools.ShowMessage(ex.StackTrace);
				bool res = OutputDialogWindow.ShowMessage(ex.StackTrace);
			}
			catch (Exception e)
			{
				Exception e_exc = FilterFileNotFoundException(e);
				TeklaTools.ShowMessage(e_exc.StackTrace);
				bool res = OutputDialogWindow.ShowMessage(e_exc.StackTrace);
				throw;
			}
		}

		/// <summary>
		/// Returns null because the caller discards the dialog result.
		/// </summary>
		private static object ShowTeklaMissingItemsReport(Window wnd)
		{
			MissingItemsReport.Show(MissingItemsReport.TeklaID, wnd);
			return null;
		}



		private static object TeklaProjectConnections(Window owner, object parameter)
		{
			Model.Model model = new Model.Model();
			// Stops with "ModelNotAvailable" when no Tekla model is connected, before any view
			// model is created.
			if (!model.GetConnectionStatus())
			{
				throw new Exception("ModelNotAvailable");
			}

			TeklaProjectConnectionsVM modelSelectionVM = new TeklaProjectConnectionsVM(model, Settings.GetSujectModelName(model), ButtonsEmum.Next);
			try
			{
                bool resultAccepted = false;

                // The task is started but not awaited, so the wizard can open before the
                // hidden-connection ids are set.
                new System.Threading.Tasks.Task(() => ExportForm.SetHiddenModelConnections(HOOPS_Tekla.Model.Connections.GetConnectionIdsDict(TeklaModelPath.Create()))).Start();

                var controller = IdeaConController.GetDefault(modelSelectionVM, DisplayType.FullConnection);
                var hWndActivator = IntPtr.Zero;
                // A zero handle is passed when there is no owner window.
                if (owner != null)
					hWndActivator = new System.Windows.Interop.WindowInteropHelper(owner).Handle;
                Wizard wizard = IdeaWindowTools.OpenDialog(controller, hWndActivator, a1 => { if (a1.Result.HasValue) resultAccepted = a1.Result.Value; });
				modelSelectionVM.SetControlWizard(wizard);
				wizard.ShowDialog(false, false, false);
            }
			finally
            {
				// Placed in finally so the view model is disposed whether the wizard closes
				// normally or throws.
				if (modelSelectionVM != null)
					modelSelectionVM.Dispose();
			}
			return null;
		}

	}
}
