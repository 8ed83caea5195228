/*
 * Turns a Tekla connection selection into an IDEA connection project and saves it to a file the
 * user chooses. WriteProject maps the selection's design code to a country code and builds an open
 * model with TeklaToIOM. It adds the connection described by ConnectionDescriptorFactory, fetches
 * cross-sections and materials for that country from a self-hosted ConnectionSrv, and runs the
 * conversion check. OpenModelLink then imports the result into project data. Only after all of
 * this does the save dialog appear, and WriteProjectToFile writes through a fresh temporary folder
 * under local application data. The method returns the chosen file name, or an empty string on
 * cancel or on any error.
 */
#region Includes

using System;
using System.Collections.Generic;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.Plugin;
using PrideZa.Diagnostics;
using PrideZa.Plugin.ConversionTables;
using PrideZa.Tekla;
using PrideZa.TeklaShared.TeklaToIOM;
using Microsoft.Win32;
using Tekla.Structures.Model.Operations;
using GALVENO;
using System.IO;
using PrideZa.OpenModelLink;
using ConModeler.Data;
using ConModeler.DataProviderService;
using Tekla.Structures.Model;
using GALVENO.UI.Common;
using PrideZa.TeklaShared.Descriptors;
using SyneLin.ConnectionService.Service;
using PrideZa.LinkTools;
using System.Windows;
using System.Linq;
using MessageBox = System.Windows.MessageBox;

#endregion

namespace SyneLin.TeklaLink
{
	public class SaveToUserFileStrategy : IProjectStorage
	{
        /// <summary>
        /// Instance logger; every failure of WriteProject is recorded here before the user sees a
        /// prompt.
        /// </summary>
        private readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("prideza.teklalink.savetouserfilestrategy");
        
        /// <summary>
        /// Callers treat an empty return as "nothing written"; exceptions never escape because the
        /// catch turns them into a log entry, a console line, a Tekla prompt and an empty string.
        /// </summary>
        public string WriteProject(Window window, Model myModel, SelectedItemsInTS teklaSelection)
        {
            string fileName = string.Empty;

            try
            {
                CountryCode countryCode;
                // Codes 1, 2 and 4 to 8 map to specific standards; 3, 0, negatives and any other
                // value fall through to EN, so DesignCode 3 exports as EN while 4 gives
                // CSA_S16_14.
                switch (teklaSelection.DesignCode)
                {
                    case 1:
                        countryCode = CountryCode.CSA_USA;
                        break;
                    case 2:
                        countryCode = CountryCode.CSA_CAN;
                        break;
                    case 4:
                        countryCode = CountryCode.CSA_S16_14;
                        break;
                    case 5:
                        countryCode = CountryCode.CSA_S16_09;
                        break;
                    case 6:
                        countryCode = CountryCode.CSA_S16_01;
                        break;
                    case 7:
                        countryCode = CountryCode.CSA_S16_19; 
                        break;
                    case 8:
                        countryCode = CountryCode.AISC_LRFDStandard;
                        break;
                    default:
                        countryCode = CountryCode.EN;
                        break;
                }

                // Point and selection id tables are new for each export, so ids from an earlier
                // run cannot leak into this model.
                var tsee = new TeklaToIOM()
                {
                    ConversionPointIdTable = new ConversionIdTable(),
                    ConversionSelectionIdTable = new ConversionIdTable(),
                    CountryCode = countryCode
                };

                var im = tsee.CreateIDEAOpenModel(countryCode);
                var factory = new ConnectionDescriptorFactory();
                var connectionDesc = factory.Create(teklaSelection.ConnectionPoint,
                    teklaSelection.SelectedBeams, teklaSelection.ConnectionParts);
                
                tsee.AddConnectionToOpenModel(im, teklaSelection, connectionDesc);
                IList<Tuple<string, string, string, string>> crossSections = null;
                IList<Tuple<string, string, string>> materials = null;
                // Must be set before the service is constructed so the service runs in-process.
                ConnectionSrvSingleton.IsSelfHosted = true;
                // The service is disposed right after the two lookups; the lists it returned stay
                // in use below.
                using (ConnectionSrv service = new ConnectionSrv())
                {

                    // Lookups use the country stored in the model's origin settings, which
                    // CreateIDEAOpenModel filled from the mapped country code.
                    crossSections = service.GetCrossections(im.OriginSettings.CountryCode);
                    materials = service.GetMaterials(im.OriginSettings.CountryCode);
                }
                var cf = new ConverseFactory(im, crossSections, materials);
                // CheckConversion returns the model to use from here on, so im is replaced rather
                // than modified in place.
                im = cf.CheckConversion();
                var ol = new OpenModelLink();
                // A single empty member result is passed; the import receives one placeholder
                // rather than no results at all.
                var ideaProjectData = ol.Import(im, new SyneLin.OpenModel.Result.OpenModelResult()
                {
                    ResultOnMembers = new List<SyneLin.OpenModel.Result.ResultOnMembers>() { new SyneLin.OpenModel.Result.ResultOnMembers() }
                });

                SaveFileDialog saveFileDialog = new SaveFileDialog()
                {
                    FileName = "idea-tekla",
                    DefaultExt = ".ideacon",
                    Filter = "Idea Connections (.ideacon)|*.ideacon"
                };
                
                // A null or false result, meaning the dialog was closed or cancelled, skips
                // writing and discards the converted data.
                bool? result = saveFileDialog.ShowDialog(window);
                if (!result.GetValueOrDefault())
                {
                    return string.Empty;
                }

                fileName = saveFileDialog.FileName;


                ideaLogger.LogInformation("Writing file: " + fileName);
                // "TS" from TeklaToIdeaCon.GetName is passed as the source tag of the written
                // project.
                WriteProjectToFile(ideaProjectData, fileName, TeklaToIdeaCon.GetName());
            }
            catch (Exception ex)
            {
                ideaLogger.LogError("WriteProject() failed with error ", ex);
                Console.WriteLine(ex.GetDescription());
				Operation.DisplayPrompt(ex.Message);
                return string.Empty;
            }
            return fileName;
		}

        /// <summary>
        /// Always returns true when it returns; a write failure surfaces as an exception, which
        /// WriteProject catches.
        /// </summary>
        public bool WriteProjectToFile(ConDataContract ideaProjectData, string fileName, string from = "")
        {
            ConProjectTools.WriteProjToFile(ideaProjectData, GetProjTempDir(), fileName, true, from);
            return true;
        }
        
        internal static string GetAppTempDir()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SYNELIN");
        }

        internal static string GetProjTempDir()
        {
            // A new GUID on each call gives every write its own temporary path; this method does
            // not create the folder.
            return Path.Combine(GetAppTempDir(), Guid.NewGuid().ToString());
        }
    }
}
