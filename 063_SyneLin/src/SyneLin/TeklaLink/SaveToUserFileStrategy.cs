/*
 * Builds a connection project from the current Tekla selection and saves it to a file the user
 * chooses. WriteProject maps the design code to a country code and converts the model. It adds
 * report texts and images for the connection from a self-hosted connection service, then lets the
 * user pick a connection project and finally asks for a file name. WriteProjectToFile hands the
 * picked data to SyneLinWriter, together with a working folder under local application data that
 * is named after the entry assembly's version. WriteProject returns the chosen path on success,
 * and an empty string on cancel or on any failure.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Markup;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Result;
using SyneLin.Tekla.InputGUI;
using PrideZa.OpenModelLink;
using Tekla.Structures.Model;
using Tekla.Structures.Model.Operations;
using SyneLin.WsLibCssService;
using Microsoft.Win32;
using PrideZa.BasicData;
using PrideZa.Tekla;
using PrideZa.TeklaShared.Descriptors;
using PrideZa.TeklaShared.TeklaToIOM;
using ConModeler.Data;
using SyneLin.ConnectionService.Service;
using System.Diagnostics.CodeAnalysis;
using PrideZa.Diagnostics;

namespace SyneLin.TeklaLink
{
    /// <summary>
    /// Class SaveToUserFileStrategy
    /// Implements the <see cref="SyneLin.TeklaLink.IProjectStorage" />
    /// </summary>
    /// <seealso cref="SyneLin.TeklaLink.IProjectStorage" />
    public class SaveToUserFileStrategy : IProjectStorage
    {
        /// <summary>
        /// The idea logger
        /// </summary>
        private IIdeaLogger ideaLogger = IdeaLogger.CreateIdeaLogger(typeof(SaveToUserFileStrategy).ToString());

        /// <summary>
        /// Writes the project.
        /// </summary>
        /// <returns>System.String.</returns>
        public string WriteProject(Window window, Model myModel, SelectedItemsInTS teklaSelection)
        {
            string path = string.Empty;
            try
            {
                CountryCode countryCode;
                // Design codes with no case, such as 0 or 3, fall through to BELGIUM; for example,
                // 4 gives ENGLAND.
                switch (teklaSelection.GetDesignCode())
                {
                    case 1: countryCode = CountryCode.AMERICA; break;
                    case 2: countryCode = CountryCode.AUSTRALIA; break;
                    case 4: countryCode = CountryCode.ENGLAND; break;
                    case 5: countryCode = CountryCode.GERMAN; break;
                    case 6: countryCode = CountryCode.ITALY; break;
                    case 7: countryCode = CountryCode.SWEDEN; break;
                    case 8: countryCode = CountryCode.RUSSIA; break;
                    default: countryCode = CountryCode.BELGIUM; break;
                }
                // Fresh point and selection id tables are made on each call, so no id mapping
                // carries over from an earlier export.
                var conversion = new TeklaToIOM
                {
                    ConversionPointIdTable = new PointGuidMapTable(),
                    ConversionSelectionIdTable = new PointGuidMapTable(),
                    CountryCode = countryCode
                };

                OpenModel.OpenModel openModel = conversion.ConvertModel(countryCode);
                // The descriptor starts from the selection's connection type, subtype and children
                // type, and the next call completes it from the converted model.
                ConnectionDescriptor descriptor = new ConnectionDescriptor(new TeklaPython.TeklaToIom(), teklaSelection.GetConnectionType(), teklaSelection.GetConnectionSubType(), teklaSelection.GetChildrenType());

                // fill descriptor data
                conversion.FillDescriptorData(openModel, teklaSelection, descriptor);

                IList<System.Tuple<string, string, string, string>> reportTexts = null;
                IList<System.Tuple<string, string, string>> imgs = null;

                // The self-hosted flag is set before ConnectionSrv is built, and the using block
                // disposes the service once both lookups, keyed by the model's ConId, have run.
                ConnectionSrvSingleton.IsSelfHosted = true;
                // create report texts
                using (var service = new ConnectionSrv())
                {
                    reportTexts = service.GetConReportTexts(openModel.Connection.ConId);
                    imgs = service.GetConImgs(openModel.Connection.ConId);
                }

                // UpdateModel's result replaces openModel, so the picker below receives the model
                // that carries the report texts and images.
                openModel = new IOMReport(openModel, reportTexts, imgs).UpdateModel();

                OpenModelLink ideaCon = new OpenModelLink();
                // ideaConOpenModel and openModel point to the same object, as do smartPartsResult
                // and resultOnConnection, so the decoration below reaches the result passed to the
                // picker.
                OpenModel.OpenModel ideaConOpenModel = openModel;
                OpenModelResult resultOnConnection = new OpenModelResult();
                OpenModelResult smartPartsResult = resultOnConnection;

                // The member result list starts empty and is tagged with the SmartPart source
                // before it is attached to the result.
                List<ResultOnMembers> resultOnMembers = new List<ResultOnMembers>();
                Helper.DecorateResultOnMemberWithSource(resultOnMembers, Models.SourceEnum.SmartPart);

                Helper.DecorateResult(smartPartsResult, resultOnMembers);


                // show picker
                ConDataContract ideaProjectData = ideaCon.PickIdeaCon(
                    ideaConOpenModel, 
                    resultOnConnection);

                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Title = "Save_file";
                saveFileDialog.Filter = "PrideZa_Files___IdeaCon_files_|_ideaCon*.xml";
                saveFileDialog.DefaultExt = "_PrideZa_Project_File__ideaCon_";


                // Only an explicit true counts as confirmation; null or false returns an empty
                // string before anything is written, which discards the picked project data.
                Nullable<bool> saveFileDialogResult = saveFileDialog.ShowDialog(window);

                if (saveFileDialogResult == null || !(bool)saveFileDialogResult)
                {
                    return String.Empty;
                }

                path = saveFileDialog.FileName;

                ideaLogger.LogDebug(string.Format("Storage_Saving_file_to__0__", path));

                // The converter version is recorded as the "from" value of the saved file.
                WriteProjectToFile(ideaProjectData, path, from: TeklaToIdeaCon.Version());
                
            }
            catch (Exception ex)
            {
                // Every exception ends here: it is logged, its messages are shown in a dialog and
                // its stack trace in the Tekla prompt. An empty string is returned, so callers
                // cannot tell a failure from a cancel.
                ideaLogger.LogError("Storage_Error_in_writing_to_user_file", ex); // do not throw to prevent exit from Tekla Catch
                Helper.ShowErrorMessage(Helper.GetExceptionAllMessages(ex, 10));
                Operation.DisplayPrompt(Helper.GetExceptionAllStackTrace(ex));
                return String.Empty;
            }
            return path;
        }

        /// <summary>
        /// Writes the project to file.
        /// </summary>
        /// <returns>System.Boolean.</returns>
        public bool WriteProjectToFile(ConDataContract ideaProjectData, string fileName, string from = "")
        {
            // Returns true whenever SaveFile returns; any exception from SaveFile goes to the
            // caller, which in WriteProject is the catch above.
            SyneLinWriter.SaveFile(ideaProjectData, GetVersionedDataPath(), fileName, true, from: from);

            return true;
        }

        /// <summary>
        /// Gets the project storage folder in the local application data.
        /// </summary>
        /// <returns>string.</returns>
        internal static string GetLocalAppDataPath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PrideZa.Tekla");
        }

        /// <summary>
        /// Gets the project storage folder for the current version.
        /// </summary>
        /// <returns>string.</returns>
        internal static string GetVersionedDataPath()
        {
            return Path.Combine(GetLocalAppDataPath(), AssemblyHelper.GetEntryAssemblyVersion().ToString());
        }
    }
}
