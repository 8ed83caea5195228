/*
 * Builds a connection project from a Tekla pick, lets the user resolve any missing items, then
 * asks for a destination in a save dialog and writes the file there. WriteProject returns the
 * chosen path, or an empty string when either step is cancelled or something fails.
 */
using PrideZa.Diagnostics;

using SyneLin.ConversionService;
using SyneLin.ConversionSupportUI;

using Microsoft.Win32;

using System;
using System.Windows;
using GALVENO;

using PrideZa.Tekla;

namespace SyneLin.TeklaLink
{
    public class SaveToUserFileStrategy : IProjectStorage
    {
        private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("tekla.exportstrategy.safetouserfile");

        public SaveToUserFileStrategy()
        {
        }

        public string WriteProject(Window window, Tekla.Structures.Model.Model myModel, SelectedItemsInTS teklaSelection)
        {
            // Starts empty so a failure before the dialog logs an empty file name.
            String fileName = string.Empty;
            try
            {
                // create project
                ConProjectFactory conFactory = new ConProjectFactory(teklaSelection.DesignCode);

                // The report country is DEFAULT for design code 0 and CZ for every other code.
                MissingItemsReport itemsReport = new MissingItemsReport(MissingItemsReport.TeklaID, teklaSelection.DesignCode == 0 ? CountryCode.DEFAULT : CountryCode.CZ);
                // No working folder is given here, unlike the Tekla project storage, which passes
                // its project folder.
                ConModeler.Data.ConDataContract conProject = conFactory.CreateProject(myModel, teklaSelection.ConnectionPoint, teklaSelection.SelectedBeams,
                    teklaSelection.ConnectionParts, itemsReport, null);

                // The project is built before the dialog, so cancelling the dialog discards that
                // work.
                if (itemsReport.IsAnyReportedItem() && !ResolveMissingItemsUICommand.Execute(itemsReport, window))
                {
                    return string.Empty;
                }

                // Configure save file dialog box
                Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
                dlg.FileName = "idea-tekla"; // Default file name
                dlg.DefaultExt = ".ideacon"; // Default file extension
                dlg.Filter = "Idea LinkObjects (.ideacon)|*.ideacon"; // Filter files by extension

                // Show save file dialog box
                Nullable<bool> result = dlg.ShowDialog(window);

                // Process save file dialog box results
                if (result != true)
                {
                    // A null or false dialog result both cancel without writing.
                    return string.Empty;
                }

                fileName = dlg.FileName;

                ideaLogger.LogDebug("Writing file '" + fileName + "'.");

                // When items were reported, the file is rebuilt from the model and selection
                // rather than from conProject.
                if (itemsReport.IsAnyReportedItem())
                {
                    // materials were changed -> we have to use the original TeklaToIdeaCon
                    conFactory.WriteProjectToFile(myModel, teklaSelection, fileName, TeklaToIdeaCon.GetName());
                }
                else
                {
                    conFactory.WriteProjectToFile(conProject, fileName, TeklaToIdeaCon.GetName());
                }
            }
            catch(Exception ex)
            {
                ideaLogger.LogError($"Storing file '{fileName}' failed.", ex);
                Console.WriteLine(ex.GetDescription());
                Tekla.Structures.Model.Operations.Operation.DisplayPrompt(ex.Message);
                return string.Empty;
            }

            return fileName;
        }
    }
}
