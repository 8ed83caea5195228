/*
 * Registers an Advance Steel command that builds a connection project from a selection saved as
 * XML. The command prompts for the file, deserializes it into a selection descriptor, and has a
 * ModelConverter collect beams from it. It then saves the result as an .ideaCon file beside the
 * input and opens it. All of this runs inside one Transaction, and any exception is reported in
 * message boxes rather than rethrown.
 */
using System;
using Autodesk.AdvanceSteel.Runtime;
using System.Windows.Forms;
using System.Data.OleDb;
using System.IO;
using System.Xml.Serialization;
using PrideZa.BimApi;
using SyneLin.IdeaMessageLink;
using ConModeler.Data;
using Autodesk.AdvanceSteel.CADAccess;
using PrideZa.CADCommon;
using App.Singletons;

namespace PrideZa.AdvanceSteel
{
	public class IdeaIxvolixProjectCommand : IdeaConCheckCmdBase
	{
		private PrideZa.Diagnostics.IIdeaLogger logger = PrideZa.Diagnostics.LoggerFactory.CreateLogger("IxvolixCommand", PrideZa.Diagnostics.LoggerCreationOptions.None);

		/// <summary>
		/// Fixes the code type passed to the base command as EC3_EN for every run of this command.
		/// </summary>
		public IdeaIxvolixProjectCommand()
		: base(SyneLin.WsLibCssService.CodeType.EC3_EN)
		{
		}

		[CommandMethod("TEST_GROUP", "ConIxvolixToProject", "ConIxvolixToProject", CommandFlags.Modal)]
		public void Create()
		{
			CreateProjectCore();
		}

		internal void CreateProjectCore()
		{
			logger.Debug("Executing ConIxvolixToProject");

			// The connection database is opened before the transaction starts.
			ASConSchema.OpenConDatabase();

			using (var t = new Transaction())
			{
				try
				{
					logger.Debug("Executing openFileDialog");
					Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
					Autodesk.AutoCAD.EditorInput.Editor ed = doc.Editor;
					Autodesk.AutoCAD.DatabaseServices.Database db = doc.Database;

					// A cancelled or failed prompt ends the command quietly, with only a debug log
					// entry.
					Autodesk.AutoCAD.EditorInput.PromptFileNameResult pr = ed.GetFileNameForOpen("OpenAGATafiles");
					if (pr.Status != Autodesk.AutoCAD.EditorInput.PromptStatus.OK)
					{
						logger.Debug("Connection cancelled");
						return;
					}
					string selectedFilePath = pr.StringResult;
					if (!File.Exists(selectedFilePath))
					{
						logger.Debug("Connection cancelled. IXVOLIX file '" + selectedFilePath + "' not found.");
						return;
					}

					XmlSerializer xmlSerializer = new XmlSerializer(typeof(PrideZa.CADCommon.SelectionDescriptorSerializable));
					PrideZa.CADCommon.SelectionDescriptorSerializable selectionDesc;
					using (FileStream fs = new FileStream(selectedFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
					{
						selectionDesc = (PrideZa.CADCommon.SelectionDescriptorSerializable)xmlSerializer.Deserialize(fs);
						fs.Close();
					}
					PrideZa.CADCommon.SelectionDescriptor selectionDescriptor = new PrideZa.CADCommon.SelectionDescriptor();
					// The deserialized form only carries data, and FromSerializable copies it into
					// the descriptor that the converter consumes.
					selectionDescriptor.FromSerializable(selectionDesc);

					ModelConverter converter = new ModelConverter(this);

					ConDataContract model = converter.CollectBeams(selectionDescriptor);

					// Finalization runs before the null check, so it still happens when no model
					// was collected.
					converter.FinalizeIOM();
					if (model == null) return;

					// Keeps the chosen file's name and folder and only swaps the extension. For
					// example, picking frame.xml writes frame.ideaCon into the same folder.
					string fileName = Path.ChangeExtension(selectedFilePath, ".ideaCon");
					string fileDirectory = Path.GetDirectoryName(fileName);
					if (string.IsNullOrEmpty(fileName))
					{
						fileDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
						fileName = Path.Combine(fileDirectory, "idea_connection.ideaCon");
					}

					// Every .rsm2 file in the output folder is deleted before saving, not only
					// files that belong to this project.
					foreach (var file in Directory.EnumerateFiles(fileDirectory, "*.rsm2"))
					{
						File.Delete(file);
					}

					logger.Debug("Saving connection project to '" + fileName + "'.");
					SerializationHelper.SaveModel(model, ModelConverter.GetVersionedDataDir(), fileName, true, ModelConverter.GetAppName());
					ApiEndpoint.Show(fileName);
				}
				catch (System.Exception ex)
				{
					// The generic message is shown first, followed by a second box with the full
					// exception text.
					MessageBox.Show("Creating the connection project failed.");
					MessageBox.Show(ex.ToString());
				}
			}
		}
	}
}
