/*
 * Exports a stored connection selection as an XML document written beside its project file. Export
 * opens a dialog that runs OpenProjAndExport. That method reads the project file, makes sure Tekla
 * is connected and the project's model is loaded, and maps the stored design code to a country
 * code. It then asks a direct Tekla link object for model XML covering the selection's connection.
 * Failures inside the export step are logged, printed and shown as a Tekla prompt, and yield
 * false.
 */
using GALVENO;
using CI.Tools.Windows;
using PrideZa.Diagnostics;
using PrideZa.Plugin;
using PrideZa.TeklaLink.ExportStrategy;
using System;
using System.IO;
using System.Windows;
using Tekla.Structures.Model;
using Tekla.Structures.Model.Operations;
using SelectedItemsInTS = PrideZa.Tekla.SelectedItemsInTS;

namespace SyneLin.TeklaLink
{
	/// <summary>
	/// Holds only the project file path, and each Export call reads that file again.
	/// </summary>
	public class IxvolixProjectToIOM : ExportStrategy
	{
		private readonly string projectFileName;

		private IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("prideza.teklalink.agataprojecttoIOM", LoggerCreationOptions.none);

		public IxvolixProjectToIOM(string projectFileName)
		{
			this.projectFileName = projectFileName;
		}

		public override bool Export()
		{
			// OpenProjAndExport is handed to OpenDialog as the callback that receives the window;
			// the result is whatever OpenDialog returns.
			return IdeaWindowTools.OpenDialog((Func<Window, bool>)OpenProjAndExport);
		}

		private bool OpenProjAndExport(Window window)
		{
			// A missing project file yields false without contacting Tekla.
			if (!File.Exists(projectFileName))
			{
				return false;
			}
			IxvolixProject ixvolixProject = IxvolixProjectFactory.ReadProjectFromFile(projectFileName);
			Model model = new Model();
			// This connection check and the model open below sit outside the try, so their
			// exceptions reach the caller instead of the logging catch block.
			if (!model.GetConnectionStatus())
			{
				throw new Exception("Tekla is not running. Press Enter.");
			}
			string path = Path.GetDirectoryName(projectFileName);
			// The model path stored in the project is resolved against the project file's folder,
			// e.g. C:\p\a.proj with TeklaProjectFileName M gives C:\p\M.
			path = Path.Combine(path, ixvolixProject.TeklaProjectFileName);
			ModelInfo info = model.GetInfo();
			// Open is attempted only when the resolved path differs from the model already loaded;
			// a failed open throws.
			if (path != info.ModelPath && !new ModelHandler().Open(path, false))
			{
				throw new Exception($"Model {path} has not been loaded by Tekla Structures.");
			}
			// GetSelection is also outside the try, so its failures are not logged here.
			SelectedItemsInTS selection = ixvolixProject.GetSelection(model);
			try
			{
				// English is the default, so design code 0, 3 or any value without a case keeps
				// eEN; e.g. 4 selects ePL.
				SyneLin.OpenModel.CountryCode countryCode = SyneLin.OpenModel.CountryCode.eCountryCode_eEN;
				switch (ixvolixProject.DesignCode)
				{
				case 1:
					countryCode = SyneLin.OpenModel.CountryCode.eCountryCode_eCZ;
					break;
				case 2:
					countryCode = SyneLin.OpenModel.CountryCode.eCountryCode_eDE;
					break;
				case 4:
					countryCode = SyneLin.OpenModel.CountryCode.eCountryCode_ePL;
					break;
				case 5:
					countryCode = SyneLin.OpenModel.CountryCode.eCountryCode_eRO;
					break;
				case 6:
					countryCode = SyneLin.OpenModel.CountryCode.eCountryCode_eRU;
					break;
				case 7:
					countryCode = SyneLin.OpenModel.CountryCode.eCountryCode_eRU_forOFD;
					break;
				case 8:
					countryCode = SyneLin.OpenModel.CountryCode.eCountryCode_eCZ_EN;
					break;
				}
				TeklaStructurePrideZaDirect teklaStructurePrideZaDirect = new TeklaStructurePrideZaDirect();
				// The selection is stored on the link object before the XML request that names its
				// Id.
				teklaStructurePrideZaDirect.StoreSelection(selection);
				// One group holding a single member item with the selection's Id, requested by
				// connection.
				BIMItemsGroup groupOfItems = new BIMItemsGroup
				{
					Items = new System.Collections.Generic.List<BIMItemId>
					{
						new BIMItemId
						{
							Id = selection.Id,
							Type = BIMItemType.Member
						}
					},
					Type = RequestedItemsType.ByConnection
				};
				string value = teklaStructurePrideZaDirect.GetModelForSelectionXML(countryCode, new System.Collections.Generic.List<BIMItemsGroup>
				{
					groupOfItems
				});
				// Appends .xml to the full project file name, e.g. a.proj becomes a.proj.xml;
				// WriteAllText replaces an existing file.
				File.WriteAllText(projectFileName + ".xml", value);
			}
			catch (Exception innerException)
			{
				// Logs the exception, prints GetDescription(10) of it to the console and shows its
				// message as a Tekla prompt before returning false.
				ideaLogger.LogError("OpenProjAndExport() failed with error ", innerException, (Action<IIdeaAttachmentAppender>)null);
				Console.WriteLine(innerException.GetDescription(10));
				Operation.DisplayPrompt(innerException.Message);
				return false;
			}
			return true;
		}
	}
}
