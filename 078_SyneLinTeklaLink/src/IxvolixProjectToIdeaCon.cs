/*
 * Moves joints from a Tekla Structures model into a connection project, either by writing an
 * .ideaCon file beside a project file or by returning connection data for a service. Each path
 * loads the project from its file, requires a connected Tekla model, gathers the selected items
 * the project names, and hands them to the connection handler chosen by the project's connection
 * type. Failures are logged, shown in a message box and offered to the error reporter; Export
 * turns them into false, while the static methods rethrow them.
 */
namespace SyneLin.TeklaLink
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Windows;
	using Tekla.Structures.Model;
	using SyneLin.ConversionService;
	using SyneLin.OpenModel;
	using PrideZa.ConProjectManager;
	using PrideZa.Diagnostics;

	/// <summary>
	///  Class that manages exporting from Tekla Structures directly to PrideZa.
	/// </summary>
	public class IxvolixProjectToIdeaCon : ExportStrategy
	{
		/// <summary>
		/// Path of the project file; the .ideaCon output is written next to it under the same base
		/// name.
		/// </summary>
		private string projectFileName;

		private static IIdeaLogger logger = LogFactory.NLog().CreateLogger(typeof(VersionConverter), LoggerCreationOptions.Default);

		public IxvolixProjectToIdeaCon(string projectFileName)
		{
			this.projectFileName = projectFileName;
		}

		public override bool Export()
		{
			return IdeaWindowTools.OpenDialog<bool>(window =>
			{
				// A missing project file gives false before Tekla is touched or any project data
				// is read.
				if (!File.Exists(projectFileName))
				{
					return false;
				}

				// ixvolix project
				IxvolixProject ixvolixProj = Helper.GetIxvolixProject(projectFileName);

				// tekla model
				Model model = Controller.GetModel();
				if (!Controller.IsConnected(model))
				{
					throw new TeklaStructuresException($"No Tekla model opened");
				}

				// The model path in the project is resolved against the project file's folder, so
				// C:\p\a.ixv with "model" gives C:\p\model; Path.Combine returns the second part
				// unchanged when it is already rooted.
				string modelPath = Path.GetDirectoryName(projectFileName);
				modelPath = Path.Combine(modelPath, ixvolixProj.TeklaStructuresModelPath);
				ModelInfo modelInfo = model.GetInfo();
				// The connection path check runs only when the resolved path equals the open
				// model's path; any other path skips it.
				if(modelPath == modelInfo.ModelPath)
				{
					if (!ConnectionSupport.TryGetConnectionPath(modelPath))
					{
						throw new TeklaStructuresException($"Wrong API returns relative path '{modelPath}' instead of the full path with the file");
					}
				}

				SelectedItemsInTS itemsInTS = TeklaObjectTools.GetSelectedItemsWithBeamsInConnectionFromIxvolix(ixvolixProj, model);

				try
				{
					// Path.ChangeExtension swaps only the last extension, so a.ixv becomes
					// a.ideaCon.
					Helper.GetIxvolixConnection(ixvolixProj.ProjectConnectionType).ImportConnectionToIdeaCon(model, itemsInTS, Path.ChangeExtension(projectFileName, ".ideaCon"), TeklaToIdeaCon.GetDisplayName());
				}
				catch (Exception ex)
				{
					logger.Error($"Project '{projectFileName}': Transfer of joints from Tekla Steel structures model to IDEA failed", ex, null);
					MessageBox.Show(ex.GetFullMessage(10));
					ErrorReporter.SendMessageDialog(ErrorReporter.CreateMessage(ex));
					// Errors are reported through the dialog and the false result rather than
					// rethrown.
					return false;
				}

				return true;
			});
		}

		/// <summary>
		/// Returns project data contract that is needed for a Service context
		/// </summary>
		/// <returns></returns>
		public static ConModeler.Data.ConDataContract GetProjectData(string ixvolixFileName)
		{
			Model model = Controller.GetModel();
			if (!Controller.IsConnected(model))
			{
				throw new TeklaStructuresException($"No Tekla model opened");
			}

			IxvolixProject ixvolixProj = Helper.GetIxvolixProject(ixvolixFileName);
			SelectedItemsInTS itemsInTS = TeklaObjectTools.GetSelectedItemsWithBeamsInConnectionFromIxvolix(ixvolixProj, model);

			try
			{
				return Helper.GetIxvolixConnection(ixvolixProj.ProjectConnectionType).GetConnectionData(model, itemsInTS);
			}
			catch (Exception ex)
			{
				logger.Error($"Transfer of joints from Tekla Steel structures model to IDEA failed", ex, null);
				MessageBox.Show(ex.GetFullMessage(10));
				bool sendMessage = ErrorReporter.SendMessageDialog(ErrorReporter.CreateMessage(ex));
				// A bare throw keeps the original stack trace for the caller after the user has
				// seen the message.
				throw;
			}
		}

		public static ConModeler.Data.ConDataContract ReExportConnection(IConnectionVM conn, bool reInputParts)
		{
			Model model = Controller.GetModel();
			if (!Controller.IsConnected(model))
			{
				throw new TeklaStructuresException($"No Tekla model opened");
			}

			IxvolixProject ixvolixProj = Helper.GetIxvolixProject(conn.LoaderProjectFilePath);
			SelectedItemsInTS itemsInTS = TeklaObjectTools.GetSelectedItemsWithBeamsInConnectionFromIxvolix(ixvolixProj, model);

			// When set, the parts the user picks in Tekla are applied to the gathered items before
			// connection data is built from them.
			if (reInputParts)
			{
				// pick parts again in Tekla
				List<Part> selected = TeklaToIdeaCon.PickParts(new Tekla.Structures.Model.UI.Picker());
				TeklaObjectTools.SelectPartsInTeklaFromSelectedItems(itemsInTS, selected);
			}

			try
			{
				return Helper.GetIxvolixConnection(ixvolixProj.ProjectConnectionType).GetConnectionData(model, itemsInTS);
			}
			catch (Exception ex)
			{
				// Only the message text, up to the depth of 10 passed here, is logged, without the
				// exception object.
				logger.Error(ex.GetFullMessage(10));
				MessageBox.Show(ex.GetFullMessage(10));
				ErrorReporter.SendMessageDialog(ErrorReporter.CreateMessage(ex));
				throw;
			}
		}
	}
}
