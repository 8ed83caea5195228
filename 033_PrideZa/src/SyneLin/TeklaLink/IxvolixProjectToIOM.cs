/*
 * Opens a dialog and, inside it, loads a saved Ixvolix project file, makes sure the Tekla model it
 * names is open, converts the current selection with TeklaStructurePrideZaDirect and writes the
 * result next to the project file as .ideaCon. Export only delegates to OpenDialog, and all the
 * work happens in RunExport. RunExport returns false for a missing project file or a caught
 * conversion failure. The model-connection, model-opening and selection steps throw out of it
 * instead.
 */
using Holders;
using SyneLin.WsLibCssService;
using PrideZa.Diagnostics;
using PrideZa.Diagnostics.PluginAdapter;
using PrideZa.Plugin;
using PrideZa.TeklaLink.Models;
using PrideZa.TeklaShared;
using Tekla.Structures.Model;
using System;
using System.Collections.Generic;
using System.Windows;
using PrideZa.Tekla;
using TeklaLink;

namespace SyneLin.TeklaLink
{
    /// <summary>
    /// Ixvolix project should be exported to IOM
    /// </summary>
    public class IxvolixProjectToIOM : ExportStrategy
    {
        /// <summary>
        /// Full path of the project file. Its folder locates the model folder, and its name with
        /// the extension changed names the output.
        /// </summary>
        private readonly string projectFile;
        private IIdeaLogger log = PrideZa.Diagnostics.LoggerFactory.CreateLogger(PrideZa.Diagnostics.LoggerId.ConnectionLauncher);

        public IxvolixProjectToIOM(string projectFileName)
        {
            projectFile = projectFileName;
        }

        public override bool Export()
        {
            // RunExport is handed over as a callback that takes the dialog's Window, and Export
            // returns whatever bool OpenDialog yields.
            return IdeaWindowTools.OpenDialog<bool>(this.RunExport);
        }

        private bool RunExport(Window win)
        {
            if (!System.IO.File.Exists(projectFile))
                return false;

            IxvolixProject project = IxvolixProject.Load(projectFile);
            var myModel = new Model();
            if (!myModel.GetConnectionStatus())
            {
                throw new Exception("Model is not connected.");
            }

            string modelFolder = System.IO.Path.GetDirectoryName(projectFile);
            modelFolder = System.IO.Path.Combine(modelFolder, project.ModelName);
            ModelInfo modelInfo = myModel.GetInfo();
            // This is a plain string comparison. A project at D:\work\a.xml with ModelName M gives
            // D:\work\M, and that folder is opened unless the open model's path is exactly that
            // text.
            if (modelFolder != modelInfo.ModelPath)
            {
                if (!new ModelHandler().Open(modelFolder, false))
                    throw new Exception(string.Format("Cannot open the model '{0}'.", modelFolder));
            }
            // The selection is read before the try, so a failure here escapes uncaught, like the
            // two checks above.
            SelectedItemsInTS selectedItems = ModelSelectionProvider.GetSelectedItems(project, myModel);
            try
            {
                SyneLin.OpenModel.CountryCode countryCode;
                // Codes 1, 2, 4, 5, 6 and 7 map in order to enum values 8 through 13, and code 8
                // maps to 5.
                switch (project.CountryCode)
                {
                    case 1:
                        countryCode = (SyneLin.OpenModel.CountryCode)8;
                        break;
                    case 2:
                        countryCode = (SyneLin.OpenModel.CountryCode)9;
                        break;
                    case 4:
                        countryCode = (SyneLin.OpenModel.CountryCode)10;
                        break;
                    case 5:
                        countryCode = (SyneLin.OpenModel.CountryCode)11;
                        break;
                    case 6:
                        countryCode = (SyneLin.OpenModel.CountryCode)12;
                        break;
                    case 7:
                        countryCode = (SyneLin.OpenModel.CountryCode)13;
                        break;
                    case 8:
                        countryCode = (SyneLin.OpenModel.CountryCode)5;
                        break;
                    default:
                        countryCode = (SyneLin.OpenModel.CountryCode)1;
                        break;
                }

                var exporter = new PrideZa.TeklaLink.ExportStrategy.TeklaStructurePrideZaDirect();
                exporter.TeklaSelection = selectedItems;

                // Convert model
                string exported = exporter.Export(countryCode, new List<BIMItemsGroup>
                {
                    new BIMItemsGroup
                    {
                        // A single group holding one item, the selection's id, is what the
                        // exporter converts.
                        Items = new List<BIMItemId>
                        {
                            new BIMItemId
                            {
                                Id = selectedItems.ItemId,
                                Type = (BIMItemType)1
                            }
                        },
                        Type = default(RequestedItemsType)
                    }
                });

                // The output is written beside the project with the extension swapped, so
                // D:\work\a.xml becomes D:\work\a.ideaCon, replacing any existing file.
                System.IO.File.WriteAllText(System.IO.Path.ChangeExtension(projectFile, ".ideaCon"), exported);
            }
            catch (Exception e)
            {
                // Conversion and write failures are logged, traced with a message built from the
                // exception and shown to the user, then reported as false rather than rethrown.
                log.Error("IxvolixProjectToIOM.Export", e);

                var msg = UnhandledExceptionMessageFactory.CreateMessage(e, 10);
                System.Diagnostics.Trace.WriteLine(msg);
                bool answer = MessageShower.ShowMessage(e.Message);
                return false;
            }
            return true;
        }
    }
}
