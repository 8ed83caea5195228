/*
 * Runs an export driven by a project file. It reads the project, makes sure the matching Tekla
 * Structures model is open, lets Ixvolix build a selection in it, and exports that connection with
 * a materials request through TeklaStructurePrideZaDirect. The .tpr file beside the project is
 * then copied to the path the export returns. Every step runs inside the callback passed to
 * IdeaWindowTools.OpenDialog, and Export returns that dialog's bool.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using Tekla.Structures.Model;
using SyneLin.OpenModel;
using Tekla.Structures.Datatype;
using PrideZa.Diagnostics;
using PrideZa.TeklaShared.TeklaToIOM;
using PrideZa.Tekla;
using PrideZa.Plugin;
using PrideZa.TeklaLink;
using PrideZa.TeklaShared.IxvolixHelpers;
using PrideZa.TeklaShared.Descriptors;
using PrideZa.TeklaShared.Exporters;
using Newtonsoft.Json;

namespace SyneLin.TeklaLink
{
	public class IxvolixProjectToIOM : ExportStrategy
	{
		string projectFileName;

		IIdeaLogger logger = IdeaLoggerFactory.CreateLogger("TeklaLink.IxvolixProjectToIOM", LoggerCreationOptions.None);

		public IxvolixProjectToIOM(string projectFileName)
		{
			this.projectFileName = projectFileName;
		}

		public override bool Export()
		{
			return IdeaWindowTools.OpenDialog<bool>(window => {

				if (!File.Exists(projectFileName))
				{
					return false;
				}
				
				var ixvolixProject = IxvolixProject.ReadFromFile(projectFileName);

				Model myModel = new Model();
				// This exception, and the one from reopening the model, are thrown before the try
				// block, so its handler does not catch them.
				if (!myModel.GetConnectionStatus())
				{
					throw new InvalidOperationException("Tekla Structures model is not open.");
				}

				// The model folder is expected next to the project file and named by
				// CrossSectionName: a project in dir with CrossSectionName M gives dir\M. The
				// model is reopened only when this path differs from the current ModelPath.
				string filePath = Path.GetDirectoryName(projectFileName);
				filePath = Path.Combine(filePath, ixvolixProject.CrossSectionName);

				ModelInfo modelInfo = myModel.GetInfo();

				if (filePath != modelInfo.ModelPath)
				{
					if (!new ModelHandler().Open(filePath, false))
					{
						throw new InvalidOperationException("Model was not opened properly: " + filePath);
					}
				}
				SelectedItemsInTS teklaSelection = Ixvolix.Start(ixvolixProject, myModel);

				try
				{
					// Project codes 1, 2 and 4 to 8 map to fixed CountryCode values; any other
					// code, including 3, falls back to (CountryCode)1.
					CountryCode countryCode;
					switch (ixvolixProject.CountryCode)
					{
						case 1:
							countryCode = (CountryCode)8;
							break;
						case 2:
							countryCode = (CountryCode)9;
							break;
						case 4:
							countryCode = (CountryCode)10;
							break;
						case 5:
							countryCode = (CountryCode)11;
							break;
						case 6:
							countryCode = (CountryCode)12;
							break;
						case 7:
							countryCode = (CountryCode)13;
							break;
						case 8:
							countryCode = (CountryCode)5;
							break;
						default:
							countryCode = (CountryCode)1;
							break;
					}

					var modelTeklaExport = new PrideZa.TeklaLink.ExportStrategy.TeklaStructurePrideZaDirect();
					modelTeklaExport.ExportConnectionModel(teklaSelection);
					CountryCode countryCodeLocalized = countryCode;

					// The request has one group that names only the selected connection and asks
					// for its materials.
					var requestedItemsGroups = new List<BIMItemsGroup>();
					var requestedItemsGroup = new BIMItemsGroup();
					requestedItemsGroups.Add(requestedItemsGroup);

					var bIMItemIds = new List<BIMItemId>();
					var connectionId = new BIMItemId();
					connectionId.Id = teklaSelection.ConnectionId;
					connectionId.BIMItemType = BIMItemType.Connection;
					bIMItemIds.Add(connectionId);
					requestedItemsGroup.Items = bIMItemIds;
					requestedItemsGroup.RequestedItemsType = RequestedItemsType.Materials;

					string fullPath2 = modelTeklaExport.Export(countryCodeLocalized, requestedItemsGroups);
					// File.Copy does not overwrite, so a file already at the returned path throws,
					// which leads to the catch and a false result.
					File.Copy(Path.ChangeExtension(projectFileName, ".tpr"), fullPath2);

				}
				catch (Exception ex)
				{
					logger.LogError("Communication with CBFEM failed", ex, null);
					System.Diagnostics.Trace.WriteLine(new System.Diagnostics.StackTrace(ex, 10));
					MessageBox.Show(ex.Message);
					return false;
				}

				return true;
			});

		}



	}
}
