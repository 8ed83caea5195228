/*
 * Reads a saved Ixvolix project file, connects to the running Tekla model and turns the stored
 * selection into a connection project. Export opens the model named in the project file if it
 * differs from the current one, then writes the result next to the project file. GetProjectData
 * and ReExportConnection return the data contract instead of writing it, and ReExportConnection
 * can replace the stored connection parts with a fresh pick. Each path throws when Tekla is not
 * connected. Factory failures are logged and shown on the Tekla prompt line, then either rethrown
 * or reported as false.
 */
using ConModeler.Data;

using SyneLin.ConversionService;
using SyneLin.ConversionSupportUI;

using PrideZa.Diagnostics;

using System;
using System.IO;
using System.Windows;

using PrideZa.Tekla;

namespace SyneLin.TeklaLink
{
    public class IxvolixProjectToIdeaCon : ExportStrategy
    {
        private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("tekla.idearsteklalink2017.agataprjecttoidea");

        /// <summary>
        /// Path of the project file; it also gives the folder for the Tekla model and the base of
        /// the output file name.
        /// </summary>
        private string projectFileName;

        public IxvolixProjectToIdeaCon(string projectFileName)
        {
            this.projectFileName = projectFileName;
        }

        public override bool Export()
        {
            // OpenProjAndExport is passed to IdeaWindowTools.OpenDialog as a callback taking a
            // Window, and the bool it yields is returned.
            return IdeaWindowTools.OpenDialog<bool>(OpenProjAndExport);
        }

        /// <summary>
        /// Gets the data from selection in the Tekla Structures.
        /// </summary>
        /// <param name="ixvolixFileName">Name of the ixvolix file.</param>
        /// <returns></returns>
        public static ConDataContract GetProjectData(string ixvolixFileName)
        {
            //pripojeni k aktualnimu Tekla modelu
            Tekla.Structures.Model.Model myModel = new Tekla.Structures.Model.Model();
            if (!myModel.GetConnectionStatus())
            {
                throw new Exception("Tekla is not running. Press Enter.");
            }

            // The design code and the selection both come from the file, and the selection is
            // turned into a SelectedItemsInTS using the connected model.
            IxvolixProject project = IxvolixProjectFactory.ReadProjectFromFile(ixvolixFileName);
            SelectedItemsInTS selection = project.GetSelection(myModel);
            try
            {
                ConProjectFactory conFactory = new ConProjectFactory(project.DesignCode);
                return conFactory.CreateProjectFromSelection(myModel, selection);
            }
            catch (Exception ex)
            {
                ideaLogger.LogError("Creating project from selection failed", ex);
                Console.WriteLine(ex.GetDescription());
                Tekla.Structures.Model.Operations.Operation.DisplayPrompt(ex.Message);
                // Rethrown after logging, so the caller still sees the failure while the user sees
                // the message in Tekla.
                throw;
            }
        }

        /// <summary>
        /// Re-Exports the connection.
        /// </summary>
        public static ConDataContract ReExportConnection(PrideZa.ConProjectManager.IConnectionVM conn, bool reInputParts)
        {
            //pripojeni k aktualnimu Tekla modelu
            var myModel = new Tekla.Structures.Model.Model();
            if (!myModel.GetConnectionStatus())
            {
                throw new Exception("Tekla is not running. Press Enter.");
            }

            // The selection file is located through the connection view model rather than a path
            // given by the caller.
            var fileName = conn.GetSelectionFileName();
            IxvolixProject project = IxvolixProjectFactory.ReadProjectFromFile(fileName);
            SelectedItemsInTS selection = project.GetSelection(myModel);

            // Only the parts are picked again; the point, beams and design code stay as stored. A
            // pick that yields nothing sets an empty list, so the stored parts are dropped.
            if (reInputParts)
            {
                var parts = TeklaToIdeaCon.SelectConnectionParts(new Tekla.Structures.Model.UI.Picker());

                selection.ConnectionParts = parts;
            }

            try
            {
                ConProjectFactory conFactory = new ConProjectFactory(project.DesignCode);
                return conFactory.CreateProjectFromSelection(myModel, selection);
            }
            catch (Exception ex)
            {
                ideaLogger.LogError(ex.GetDescription());
                Console.WriteLine(ex.GetDescription());
                Tekla.Structures.Model.Operations.Operation.DisplayPrompt(ex.Message);
                throw;
            }
        }

        private bool OpenProjAndExport(Window window)
        {
            // A missing project file returns false before Tekla is contacted.
            if (!File.Exists(projectFileName))
            {
                return false;
            }

            IxvolixProject project = IxvolixProjectFactory.ReadProjectFromFile(projectFileName);

            //pripojeni k aktualnimu Tekla modelu
            Tekla.Structures.Model.Model myModel = new Tekla.Structures.Model.Model();
            if (!myModel.GetConnectionStatus())
            {
                throw new Exception("Tekla is not running. Press Enter.");
            }
            // The model path is the project file's folder joined with the stored model name, e.g.
            // "proj\a.agp" with "Model1" gives "proj\Model1".
            string pathModel = Path.GetDirectoryName(projectFileName);
            pathModel = Path.Combine(pathModel, project.TeklaProjectFileName);

            //otevreni jineho Tekla projektu
            Tekla.Structures.Model.ModelInfo modelInfo = myModel.GetInfo();
            // Plain string comparison, so a difference in letter case or a trailing separator also
            // causes the model to be opened.
            if (pathModel != modelInfo.ModelPath)
            {
                Tekla.Structures.Model.ModelHandler Mh = new Tekla.Structures.Model.ModelHandler();
                if (!Mh.Open(pathModel, false))
                {
                    throw new Exception(String.Format("Model {0} has not been loaded by Tekla Structures.", pathModel));
                }
            }

            // The selection is read only after the right model is open, so it refers to objects in
            // that model.
            SelectedItemsInTS selection = project.GetSelection(myModel);
            try
            {
                ConProjectFactory conFactory = new ConProjectFactory(project.DesignCode);
                // The output name is the whole project path with ".ideaCon" appended, e.g. "a.agp"
                // becomes "a.agp.ideaCon".
                conFactory.WriteProjectToFile(myModel, selection, projectFileName + ".ideaCon", TeklaToIdeaCon.GetName());
            }
            catch (Exception ex)
            {
                ideaLogger.LogError("Writing to project file '" + projectFileName + "' failed.", ex);
                Console.WriteLine(ex.GetDescription());
                Tekla.Structures.Model.Operations.Operation.DisplayPrompt(ex.Message);
                // Unlike the static methods, a write failure here gives false instead of
                // rethrowing; the connection and model-open failures above still throw.
                return false;
            }

            return true;
        }
    }
}
