/*
 * Registers the ConIxvolixProjectToIOM command. It loads a selection parameter file saved by
 * ConIxvolix and stores that selection as connection 0 in an AdvanceSteelPrideZaDirect instance.
 * It then asks that instance for the model text of the stored connection and writes it to an .iom
 * file beside the parameter file. The document is locked throughout and unlocked in finally.
 * Cancelled prompts and missing files end quietly, and exceptions are logged and printed to the
 * command line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Windows;
using System.Windows.Threading;

using SyneLin.AdvanceSteel;
using SyneLin.WsLibCssService;
using PrideZa.CADCommon;
using PrideZa.Diagnostics;
using SyneLin.ConnectionService.Service;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Geometry;
using PrideZa.LinkTools;
using PrideZa.OpenModelLink;
using PrideZa.AdvanceSteelPlugin;
using PrideZa.Plugin;

using AcApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using AcDoc = Autodesk.AutoCAD.ApplicationServices.Document;
using AcDb = Autodesk.AutoCAD.DatabaseServices.Database;
using AcEd = Autodesk.AutoCAD.EditorInput.Editor;
using AdCAS = Autodesk.AdvanceSteel.CADAccess;
using AsDoc = Autodesk.AdvanceSteel.DocumentManagement;
using AdRuntime = Autodesk.AdvanceSteel.Runtime;
using AsmPath = System.IO.Path;

using IOM = SyneLin.OpenModel.Document;
using PrideZa.Diagnostics;
using PrideZa.CADCommon;
using static GALVENO.Extension;

namespace PrideZa.AdvanceSteel
{
	public class IdeaIxvolixProjectToIOMCommand : IdeaConCheckCmdBase
	{

		readonly IIdeaLogger ideaLogger = PrideZa.Diagnostics.IdeaDiagnostics.GetLogger("as.plugin.command.agataprojecttopiom");
		public IdeaIxvolixProjectToIOMCommand() : base(CodeType.EC3EN)
		{
		}


		[AdRuntime.CommandMethod("TEST_GROUP", "ConIxvolixProjectToIOM", "ConIxvolixProjectToIOM", AdRuntime.CommandFlags.Modal)]
		public void Create()
		{
			CreateIOMProject();
		}

		internal void CreateIOMProject()
		{
			ideaLogger.LogDebug("CreateIOMProject start.");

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
					using (var fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read))
					{
						loadedData = (SelectionDescriptorSerializable)serializer.Deserialize(fs);
						fs.Close();
					}

					// Create normal selection descriptor
					SelectionDescriptor selectionDescriptor = new SelectionDescriptor();
					selectionDescriptor.SetAfterDeSerialize(loadedData);
					// Always connection id = 0 (1 Connection per file)
					selectionDescriptor.Id = 0;

					AdvanceSteelToIdeaTool.GetSelectedBeams(selectionDescriptor);

					// The direct instance is bound to the current thread's dispatcher, and its
					// constructor passes false to the base.
					AdvanceSteelPrideZaDirect advanceSteelPrideZaDirect = new AdvanceSteelPrideZaDirect(Dispatcher.CurrentDispatcher);
					// The descriptor stored here is the one the request below refers to through
					// its Id of 0.
					advanceSteelPrideZaDirect.StoreSelection(selectionDescriptor);

					// EC3EN is not AS4100, so the adapter returns the enum name unchanged. That
					// name must also be a CountryCode value for Parse to succeed.
					CountryCode countryCode = (CountryCode) Enum.Parse(typeof(CountryCode), CountryCodeAdapter.CountryCodeAdapt(DesignCode));

					// One group holding one Connection item with Id 0, marked Stored, asks for the
					// model of the connection just stored.
					List<BIMItemsGroup> storedItems = new List<BIMItemsGroup>
					{
						new BIMItemsGroup()
						{
							Items = new List<BIMItemId>() 
							{ 
								new BIMItemId() {Id = selectionDescriptor.Id, Type = PrideZa.Plugin.BIMItemType.Connection}
							}
							, Type = RequestedItemsType.Stored
						}
					};

					string iomJson = advanceSteelPrideZaDirect.GetModelForSelectionXML(countryCode, storedItems);

					// Example: a parameter file conn.xml in folder work gives work\conn.iom.
					string iomFile = AsmPath.Combine(AsmPath.GetDirectoryName(file), AsmPath.GetFileNameWithoutExtension(file)) + ".iom";

					// Safe to file					
					ideaLogger.LogDebug($"Saving IOM project to \"{iomFile}\".");

					// WriteAllText creates or overwrites the .iom file with the returned text.
					File.WriteAllText(iomFile, iomJson);

					ideaLogger.LogEventInformation(
						new BimPluginCommandEvent("Save Ixvolix IOM project"));
				}
				catch (Exception ex)
				{
					// The error is logged and printed but not rethrown, so the transaction ends
					// and the finally unlocks the document.
					ideaLogger.LogError($"Creation of the IOM project failed with error ", ex);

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
