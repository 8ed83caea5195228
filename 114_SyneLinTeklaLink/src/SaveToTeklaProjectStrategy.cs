/*
 * Saves a picked connection as a project file in a fixed folder and writes a matching ".selection"
 * XML file beside it that holds the picked items. WriteProject names the file from the sorted beam
 * IDs and asks before overwriting. It maps the design code to a country for the missing-items
 * report, builds the project and turns on equilibrium checks. The user may resolve missing items
 * before anything is written. It returns the written path, or an empty string on cancel or on a
 * failure caught inside its try block.
 */
using PrideZa.Diagnostics;

using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;
using GALVENO;
using SyneLin.ConversionService;
using SyneLin.ConversionSupportUI;
using PrideZa.ConProjectManager.Tools;
using Microsoft.Win32;

using PrideZa.Tekla;

namespace SyneLin.TeklaLink
{
    public class SaveToTeklaProjectStrategy : IProjectStorage
    {
        private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("tekla.exportstrategy.savetoteklaproject");

        /// <summary>
        /// Folder for both output files; it is also passed to CreateProject.
        /// </summary>
        private string ProjectDir { get; set; }

        public SaveToTeklaProjectStrategy(string projectDir)
        {
            this.ProjectDir = projectDir;
        }

        public string WriteProject(Window window, Tekla.Structures.Model.Model myModel, SelectedItemsInTS teklaSelection)
        {
            // create project
            string fileName = GetConnectionFileName(teklaSelection);
            // GetConnectionFileName runs before the try block, so its exception for an empty beam
            // list reaches the caller instead of yielding an empty string.
            string fileNamePath = Path.Combine(ProjectDir, fileName);

            // The rewrite question is asked only for an existing file, and only a result equal to
            // false cancels.
            if (File.Exists(fileNamePath) && ProjectTool.ShowRewriteDialog(fileNamePath) is var result && result == false)
            {
                // The application's main window loses Topmost before the cancel returns.
                Application.Current.MainWindow.Topmost = false;
                return String.Empty;
            }

            try
            {
                CountryCode ccEnum;
                // Only the report's country depends on this mapping: 1 CZ, 2 AUT, 4 RUS, 5 SK, 6
                // TR; any other code, such as 0 or 3, gives DEFAULT.
                switch (teklaSelection.DesignCode)
                {
                    case 1:
                        ccEnum = CountryCode.CZ;
                        break;
                    case 2:
                        ccEnum = CountryCode.AUT;
                        break;
                    case 4:
                        ccEnum = CountryCode.RUS;
                        break;
                    case 5:
                        ccEnum = CountryCode.SK;
                        break;
                    case 6:
                        ccEnum = CountryCode.TR;
                        break;
                    default:
                        ccEnum = CountryCode.DEFAULT;
                        break;
                }

                // The factory takes the raw design code, not the mapped country.
                ConProjectFactory conFactory = new ConProjectFactory(teklaSelection.DesignCode);
                MissingItemsReport itemsReport = new MissingItemsReport(MissingItemsReport.TeklaID, ccEnum);
                ConModeler.Data.ConDataContract conProject = conFactory.CreateProject(myModel, teklaSelection.ConnectionPoint, teklaSelection.SelectedBeams,
                    teklaSelection.ConnectionParts, itemsReport, ProjectDir);
                
                foreach(var con in conProject.Connections)
                {
                    // The flags are set on conProject only, which is not passed to the write
                    // overload used when missing items were reported.
                    con.Value.Header.CheckEquilibrium = true;
                }

                // Declining to resolve reported items ends the export with an empty string before
                // any file is written.
                if (itemsReport.IsAnyReportedItem() && !ResolveMissingItemsUICommand.Execute(itemsReport, window))
                {
                    return String.Empty;
                }

                ideaLogger.LogInformation("Writing file '" + fileNamePath + "'.");

                // conProject was built before the missing items were resolved, so it is written
                // directly only when nothing was reported.
                if (itemsReport.IsAnyReportedItem())
                {
                    // materials were changed -> we have to use the original TeklaToIdeaCon
                    conFactory.WriteProjectToFile(myModel, teklaSelection, fileNamePath, TeklaToIdeaCon.GetName());
                }
                else
                {
                    conFactory.WriteProjectToFile(conProject, fileNamePath, TeklaToIdeaCon.GetName());
                }

                // Save selection
                string selectionFileName = Path.ChangeExtension(fileNamePath, ".selection");
                var project = teklaSelection.ToIxvolixSelection();
                string[] files = Directory.GetFiles(Path.GetDirectoryName(fileNamePath), "*.selection");

                // The description uses the same sorted, dash-joined IDs as the file name, so the
                // two files can be matched.
                var ids = teklaSelection.SelectedBeams.Select(b => b.Identifier.ID).ToList();
                ids.Sort();

                project.Description = String.Join("-", ids.Select(id => id.ToString()));

                // The descriptor's description, design code and model file name are copied to the
                // top level of the saved selection.
                TeklaProjectSelection tekPrjSel = new TeklaProjectSelection()
                                                  {
                                                      SelectionDescriptor = project, 
                                                      Description = project.Description,
                                                      DesignCode = project.DesignCode,
                                                      TeklaProjectFileName = project.TeklaProjectFileName
                                                  };

                // FileMode.Create replaces any existing selection file without asking; the text is
                // written as UTF-16.
                using (FileStream fs = new System.IO.FileStream(selectionFileName, FileMode.Create, FileAccess.Write))
                {
                    using (var of = new System.IO.StreamWriter(fs, System.Text.Encoding.Unicode))
                    {
                        XmlSerializer xs = new XmlSerializer(typeof(TeklaProjectSelection));
                        xs.Serialize(of, tekPrjSel);
                    }
                }
            }
            catch(Exception ex)
            {
                ideaLogger.LogError("Writing of the project failed", ex);
                Console.WriteLine(ex.GetDescription());
                Tekla.Structures.Model.Operations.Operation.DisplayPrompt(ex.Message);
                // If this failure came while saving the selection, the project file may already be
                // written even though an empty string is returned.
                return string.Empty;
            }

            return fileNamePath;
        }

        #region Internal Methods

        /// <summary>
        /// Sorts the beam IDs numerically and joins them with dashes, e.g. IDs 305 and 42 give
        /// "42-305.ideacon". Repeated IDs are not removed here, and an empty beam list throws.
        /// </summary>
        internal String GetConnectionFileName(SelectedItemsInTS teklaSelection)
        {
            if (!teklaSelection.SelectedBeams.Any())
            {
                throw new InvalidOperationException("Nothing to save");
            }

            var ids = teklaSelection.SelectedBeams.Select(b => b.Identifier.ID).ToList();
            ids.Sort();

            String fileName = String.Join("-", ids.Select(id => id.ToString()));
            return Path.ChangeExtension(fileName, ".ideacon");
        }

        #endregion Internal Methods
    }
}
