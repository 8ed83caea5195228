/*
 * Registers the ConIxvolixToProject command. It asks on the command line for a parameter file and
 * deserializes the selection saved by ConIxvolix. It rebuilds a SelectionDescriptor from that data
 * and has AdvSteelToIdea create a connection project from it. The document is locked throughout
 * and unlocked in finally, and the work runs in a transaction. Cancelled prompts, missing files
 * and null projects end quietly. Exceptions are printed to the command line but not logged.
 */
using System;
using SyneLin.AdvanceSteel;
using SyneLin.WsLibCssService;
using PrideZa.CADCommon;
using PrideZa.Diagnostics;
using System.IO;
using System.Xml.Serialization;
using SyneLin.ConnectionService.Service;
using SyneLin.OpenModel;

using AcApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using AcDoc = Autodesk.AutoCAD.ApplicationServices.Document;
using AcDb = Autodesk.AutoCAD.DatabaseServices.Database;
using AcEd = Autodesk.AutoCAD.EditorInput.Editor;
using AcGe = Autodesk.AutoCAD.Geometry;
using AcGi = Autodesk.AutoCAD.GraphicsInterface;
using AcIF = Autodesk.AutoCAD.Interop.Common;
using AcDbg = Autodesk.AutoCAD.Internal;
using AcUi = Autodesk.AutoCAD.Internal.Windows;
using AcWnd = Autodesk.AutoCAD.Windows;
using AdUi = Autodesk.Windows;

using AdDb = Autodesk.AutoCAD.DatabaseServices;
using AsDbg = Autodesk.AdvanceSteel.DatabaseServices;

using AdCAS = Autodesk.AdvanceSteel.CADAccess;
using AsDoc = Autodesk.AdvanceSteel.DocumentManagement;
using AsProf = Autodesk.AdvanceSteel.Profiles;
using AsSteel = Autodesk.AdvanceSteel.Modelling;
using AdRuntime = Autodesk.AdvanceSteel.Runtime;
using AdGeom = Autodesk.AdvanceSteel.Geometry;
using AsMfr = Autodesk.AdvanceSteel.Modelling;
using static GALVENO.Extension;
using ConModeler.Data;
using System.Windows.Threading;

namespace PrideZa.AdvanceSteel
{
	/// <summary>
	/// Reads a selection parameter file saved by ConIxvolix and writes a connection project file next
	/// to it.
	/// </summary>
	public class IdeaIxvolixProjectCommand : IdeaConCheckCmdBase
	{
		readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("as.plugin.command.agataproject");
		public IdeaIxvolixProjectCommand() : base(CodeType.EC3EN)
		{
		}


		/// <summary>
		/// Registered as Modal rather than Session like the check commands, so it runs in the
		/// active document's context.
		/// </summary>
		[AdRuntime.CommandMethod("TEST_GROUP", "ConIxvolixToProject", "ConIxvolixToProject", AdRuntime.CommandFlags.Modal)]
		public void Create()
		{
			CreateProject();
		}

		internal void CreateProject()
		{
			ideaLogger.LogDebug("CreateProject start.");

			AsDoc.DocumentManager.LockCurrentDocument();
			try
			{
			using (AdCAS.TransactionManager.StartTransaction())
			{
				try
				{
					ideaLogger.LogScreenViewInformation("FileOpenDialog");

					AcDoc acDoc = AcApp.DocumentManager.MdiActiveDocument;
					AcEd acEd = acDoc.Editor;
					AcDb acDb = acDoc.Database;

					// GetFileNameForOpen prompts through the editor. Any status other than OK,
					// such as a cancel, ends the command.
					var promptOptions = acEd.GetFileNameForOpen("Specify parameter file");
					if (promptOptions.Status != Autodesk.AutoCAD.EditorInput.PromptStatus.OK)
					{
						ideaLogger.LogDebug("File open dialog was canceled by the user. Exitting.");
						return;
					}

					var file = promptOptions.StringResult;

					// If the file does not exist, exit
					if (!File.Exists(file))
					{
						ideaLogger.LogDebug($"File \"{file}\" does not exits. Exitting.");
						return;
					}

					// Deserialize the file
					var serializer = new XmlSerializer(typeof(SelectionDescriptorSerializable));
					SelectionDescriptorSerializable loadedData;
					// The file is opened read-only with read sharing, so other readers may keep it
					// open. The using block disposes the stream after the explicit Close.
					using (var fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read))
					{
						loadedData = (SelectionDescriptorSerializable)serializer.Deserialize(fs);
						fs.Close();
					}

					// Create normal selection descriptor
					SelectionDescriptor selectionDescriptor = new SelectionDescriptor();
					// SetAfterDeSerialize fills the new descriptor from the loaded data, turning
					// the serializable form back into the type the converter takes.
					selectionDescriptor.SetAfterDeSerialize(loadedData);

					AdvSteelToIdea advSteelToIdea = new AdvSteelToIdea(DesignCode);
					// Generating of a connection project
					ConDataContract project;
					// The finally disposes the converter even if CreateIxvolix throws; the
					// exception then reaches the outer catch.
					try
					{
						project = advSteelToIdea.CreateIxvolix(selectionDescriptor);
					}
					finally
					{
						advSteelToIdea.Dispose();
					}

					// If creation of the project failed, exit
					if (project == null)
					{
						return;
					}

					// Safe to file
					string filePath = Path.ChangeExtension(file, "ideaCon");
					// Example: a parameter file conn.xml in folder work gives filePath
					// work\conn.ideaCon and directory work.
					string directory = Path.GetDirectoryName(filePath);
						
					if (string.IsNullOrEmpty(filePath))
					{
						directory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
						filePath = Path.Combine(directory, "AsToIdeaTempProj.ideaCon");
					}

					// Every file in the target folder whose name starts with AsToIdeaTempProj is
					// deleted before the project is written.
					foreach (var f in Directory.EnumerateFiles(directory, "AsToIdeaTempProj*"))
					{
						File.Delete(f);
					}

					ideaLogger.LogDebug($"Saving project to \"{filePath}\".");
					ConModeler.DataProviderService.ConProjectTools.WriteProjToFile(project,
						AdvSteelToIdea.GetProjTempDir(),
						filePath, true, AdvSteelToIdea.GetName());					

					// The event is logged only after the project has been written.
					ideaLogger.LogEventInformation(
						new BimPluginCommandEvent("Save Ixvolix project"));
				}
				catch (Exception ex)
				{
					// The error is printed but neither logged nor rethrown; the finally still
					// unlocks the document.
					AdCAS.UserInteraction.PrintMess("ERROR");
					AdCAS.UserInteraction.PrintMess(ex.GetDescription());
				}
			}
			}
			finally
			{
				AsDoc.DocumentManager.UnlockCurrentDocument();
			}
		}
	}
}
