/*
 * Converts the current Tekla selection into a data contract, then saves it to a file the user
 * picks. WriteProject creates a project factory for the selection's conversion version and
 * converts the model, filling a missing-items report along the way. That report decides whether a
 * review dialog is shown and which writer produces the file. The method returns the chosen path,
 * or an empty string on cancel or on any exception, which is logged and shown to the user.
 */
using System;
using System.Windows;
using System.Xml.XPath;
using GALVENO;
using CI.Geometry3D;
using CI.Material;
using CI.StdCatalog;
using ConModeler.Data;
using ConModeler.DataProviderService;
using Connections.BasicTypes;
using Connections.ListService;
using SyneLin.ConversionService.ModelOperations;
using SyneLin.ConversionSupportUI;
using SyneLin.MprlService.Exporter;
using SyneLin.Services.Conversion.Tekla;
using SyneLin.WsCommon.MaterialTypes;
using SyneLin.WsDataModel.SyneLinModel;
using SyneLin.WsLibCssService.StandardTypes;
using MprlModelPerst;
using Tekla.Structures.Model;
using SaveFileDialog = Microsoft.Win32.SaveFileDialog;
using CSharpConnectionType = SyneLin.WsDataModel.TypeMapping.CSharpConnectionType;
using PrideZa.ConnectionForCSharp;
using SyneLin.ConversionService.ExtensionMethods;
using CI.Serialize;
using ConSys.Contract;
using PrideZa.Diagnostics;
using PrideZa.ConnectionChecks;


namespace SyneLin.TeklaLink
{
    public class SaveToUserFileStrategy : IProjectStorage
    {
		#region Save options	
        public SaveToUserFileStrategy()
        {
		}
		#endregion

		/// <summary>
		/// Static logger shared by every instance of the strategy.
		/// </summary>
		private static IIdeaLogger _log = IdeaDiagnostics.GetLogger("teklalink.savetouserfilestrategy", default(LoggerCreationOptions));
		
		public string WriteProject(System.Windows.Window window, Model myModel, SelectedItemsInTS teklaSelection)
		{
            const string cProjectFileTypeDescription = "PrideZa Project";
            const string cProjectFileExtension = "ideaCon";
            string usedPath = string.Empty;

            try
            {
                ConProjectFactory tempProject = new ConProjectFactory(TeklaIdeaConversionTools.GetConvertToVersion(teklaSelection));
                // A nonzero conversion version selects CHN for the report, while 0 selects ECEN.
                var missingItemReport = new MissingItemsReport(MissingItemsReport.TeklaID,
                    TeklaIdeaConversionTools.GetConvertToVersion(teklaSelection) != 0
                    ? CountryCode.CHN
                    : CountryCode.ECEN);

                // Conversion runs before any dialog, so the report is complete when the next check
                // reads CanCreateNewConnection.
                ConDataContract data = TeklaIdeaConversionTools.ConvertTeklaToIdeaSModel(tempProject, myModel, teklaSelection.SelectedLoads, teklaSelection.SelectedAnalysis, teklaSelection.SelectedConnections, missingItemReport, null);

                if (missingItemReport.CanCreateNewConnection)
                {
                    // If the user declines the report, the method returns before the save dialog
                    // opens, and no file is written.
                    if (!MissingItemsReport.ShowFromCode(missingItemReport, window))
                        return string.Empty;
                }
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Title = "Save file";
                // With the constants above, this yields "PrideZa Project files
                // (.ideaCon)|*.ideaCon".
                saveFileDialog.Filter = $"{cProjectFileTypeDescription} files (.{cProjectFileExtension})|*.{cProjectFileExtension}";
                saveFileDialog.DefaultExt = $"*.{cProjectFileExtension}";
                var wResult = saveFileDialog.ShowDialog(window);
                // A null result and a false result are both treated as a cancel.
                if (!wResult.HasValue || wResult.Value == false)
                    return string.Empty;

                usedPath = saveFileDialog.FileName;
				_log.Info($"Exporting file to: {usedPath}");

                // The same flag picks the output path: the connection writer reworks the model and
                // selection itself, while the project writer saves the data converted earlier.
                // Both return values are discarded.
                if (missingItemReport.CanCreateNewConnection)
                {
                    // write as a connection
                    _ = TeklaIdeaConversionTools.WriteIdeaModelToXmlFile(
                                      tempProject,
                                      myModel,
                                      teklaSelection,
                                      usedPath, TeklaToIdeaCon.GetDisplayName());
                }
                else
                {
                    // write as a project
                    _ = TeklaIdeaConversionTools.WriteCSharpToXmlFile(
                                      tempProject,
                                      data,
                                      usedPath, TeklaToIdeaCon.GetDisplayName());
                }
            }
            catch (Exception ex)
            {
                // Any failure in conversion, dialogs or writing ends here and yields an empty
                // string.
                _log.Error("SaveProjectCommand_Execute exception", ex);

                ExceptionDialog.Show(ex.GetErrorMsgWithInners(10));
                return string.Empty;
            }

            // Reached only after a write attempt, with the path the user chose.
            return usedPath;
        }
	}
}
