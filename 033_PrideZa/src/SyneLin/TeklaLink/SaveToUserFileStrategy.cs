/*
 * Converts the current Tekla selection into a connection data contract and saves it to a file the
 * user chooses. WriteProject picks a country code from the selection and builds an open-model
 * scene. It adds member design parameters fetched from a self-hosted connection service, then
 * builds the contract. Only after that does it show the save dialog and pass the result to
 * WriteProjectToFile, which writes it through IdeaDataWriterReader using a per-version folder
 * under local application data. A cancelled dialog and any exception both make WriteProject return
 * an empty string.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using SyneLin.ConnectionService;
using SyneLin.ConnectionService.Service;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Result;
using SyneLin.WsLibCssService;
using PrideZa.Translation;
using PrideZa.Diagnostics;
using PrideZa.OpenModelLink;
using PrideZa.Plugin;
using PrideZa.Tekla;
using PrideZa.TeklaShared.TeklaToIOM;
using PrideZa.TeklaShared.TeklaToIOM.AttachmentsModifiers;
using Tekla.Structures.Model;
using PrideZa.TeklaShared.Descriptors;
using Microsoft.Win32;
using System.Windows;
using ConModeler.Data;

namespace SyneLin.TeklaLink
{
	public class SaveToUserFileStrategy : IProjectStorage
	{
		private readonly IIdeaLogger _logger = LoggerHolder.CreateLogger("TeklaLink.SaveToUserFileStrategy", LoggerCreationOptions.None);

		/// <summary>
		///     Writes the idea project for the given selection to a file chosen by the user
		/// </summary>
		public string WriteProject(Window window, Model myModel, SelectedItemsInTS teklaSelection)
		{
			// Declared outside the try so the success path can return the chosen path once the
			// dialog has set it.
			var fileName = string.Empty;
			try
			{
				var typeOfModel = TeklaToIDEA.SelectionToCountryCode(teklaSelection);

				CountryCode countryCode;
				// Maps the selection's integer to a code standard, e.g. 4 gives Australia; 3, 0
				// and any value not listed here fall to ECEN.
				switch (typeOfModel)
				{
					case 1:
						countryCode = CountryCode.American;
						break;
					case 2:
						countryCode = CountryCode.Canada;
						break;
					case 4:
						countryCode = CountryCode.Australia;
						break;
					case 5:
						countryCode = CountryCode.RUS;
						break;
					case 6:
						countryCode = CountryCode.CHN;
						break;
					case 7:
						countryCode = CountryCode.HKG;
						break;
					case 8:
						countryCode = CountryCode.India;
						break;
					default:
						countryCode = CountryCode.ECEN;
						break;
				}

				// Fresh id tables are created on every call, and this same settings object is
				// passed to both scene creation and SaveToOpenModel below.
				var settings = new TeklaToIOM
				{
					ConversionPointIdTable = new ConversionPointGuidIdTable(),
					ConversionSelectionIdTable = new ConversionPointGuidIdTable(),
					CountryCode = countryCode
				};

				var scene = TeklaToIDEA.SaveModelToOpenModel(settings, countryCode);
				var connDesc = ConnectionDescriptor.Create(
					new Model(),
					TeklaToIDEA.GetConnection(teklaSelection),
					Helper.GetSelectedMemberIds(teklaSelection),
					TeklaToIDEA.GetJoint(teklaSelection)
				);

				// Fills the scene created above with the selected parts, using the connection
				// descriptor built from the same selection.
				TeklaToIDEA.SaveToOpenModel(settings, scene, teklaSelection, connDesc);

				IList<Tuple<string, string, string, string>> designParameters = null;
				IList<Tuple<string, string, string>> additionalData = null;
				// The flag is set before Create; the using block disposes the service once both
				// queries on the scene's objects have run.
				ConnectionSrvSingleton.IsSelfHosted = true;
				using (var service = ConnectionSrvSingleton.Create())
				{
					designParameters =
						service.GetMemberDesignParameters(CheckModel.GetAllModelObjects(scene));
					additionalData =
						service.GetAttachmentsAndHolesBehaviorTypes(CheckModel.GetAllModelObjects(scene));
				}

				// The returned scene replaces the old reference, so the contract below is built
				// from the updated instance.
				scene = CheckModel.SetMemberDesignParameters(scene, designParameters, additionalData);
				// The result passed in holds a single empty ResultOnMembers entry, and the
				// remaining arguments are zero, null or default.
				var data = new OpenModelLink().CreateConDataContract(
					scene,
					new OpenModelResult
					{
						ResultOnMembers = new List<ResultOnMembers> { new ResultOnMembers() }
					},
					0,
					null,
					default(AmericanSubcode),
					null
				);

				// The dialog opens only after the conversion succeeds, so conversion errors reach
				// the catch before the user is asked for a path.
				var fileDialog = new SaveFileDialog();

				fileDialog.SetInitialDirectory(FolderDirectory.GetInitialDirectory());
				fileDialog.SetDialogFilter(FolderDirectory.GetSaveDialogFilter());
				fileDialog.SetDefaultExtension(FolderDirectory.GetDefaultExtension());

				var save = fileDialog.ShowDialog(window);
				// ShowDialog returns a nullable bool, and both null and false are treated as a
				// cancel, so nothing is written.
				if (save != true)
				{
					return string.Empty;
				}

				fileName = fileDialog.FileName;
				_logger.Info($"Input written to file {fileName}");
				WriteProjectToFile(data, fileName, TeklaToIdeaCon.GetSourceApplicationName());
			}
			catch (Exception e)
			{
				// Logs the error, traces it to a depth of 10, and shows its message; the caller
				// then gets the same empty string as for a cancel.
				_logger.Error("Export to Idea model", e);
				Trace.WriteLine(ExceptionFormatter.Format(e, 10));
				IdeaMessageBox.Show(e.Message);
				return string.Empty;
			}

			return fileName;
		}

		/// <summary>
		/// Writes the relevant idea project data to the fileName
		/// </summary>
		public bool WriteProjectToFile(ConDataContract ideaProjectData, string fileName, string from = "")
		{
			IdeaDataWriterReader.Write(ideaProjectData, GetProjectFilePath(), fileName, true, from);

			// Returns true whenever Write comes back without throwing; an exception from Write
			// propagates to the caller.
			return true;
		}

		internal static string GetLocalApplicationDataFolder() => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PrideZa");

		/// <summary>
		/// Gives a folder such as LocalApplicationData\PrideZa\&lt;ApplicationVersion&gt;, so each
		/// application version keeps its own project path.
		/// </summary>
		internal static string GetProjectFilePath() => Path.Combine(GetLocalApplicationDataFolder(), BuildConstants.ApplicationVersion.ToString());
	}
}
