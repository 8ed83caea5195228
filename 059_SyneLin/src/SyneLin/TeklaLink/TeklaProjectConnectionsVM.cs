/*
 * Links a Tekla model to IDEA connection projects kept in a folder. It lists them, highlights
 * their parts in Tekla, exports new ones and re-exports existing ones. A project file counts only
 * when a .selection file with the same base name sits beside it. That file is XML for an
 * IxvolixProject: a design code, a connection point and the Tekla identifiers of beams and parts.
 * IxvolixProjectFactory writes and reads those files and names new ones from the beam identifiers,
 * while MyExtensions turns stored identifiers back into live model objects. GetIdeaData re-exports
 * geometry, merges loads from an optional load file, saves the project and then opens the IDEA
 * application.
 */
using SyneLin.ConnectionHelper;
using SyneLin.ConnectionService.Service;
using SyneLin.MPRL;
using SyneLin.IdeaProject;
using PrideZa.ConnectionChecks.Interfaces;
using PrideZa.ConProjectManager;
using PrideZa.Tekla;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using CI.Common;
using ConModeler.Data;
using ConModeler.MV.Contracts.ContractsTalvoRix;
using SyneLin.OpenModel.Connection;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace SyneLin.TeklaLink
{
    /// <summary>
    /// This is the Tekla-specific view model over a connection folder. It passes
    /// TeklaProjectSelection to the base class as the selection file type.
    /// </summary>
    public class TeklaProjectConnectionsVM : ProjectConnectionsVMnoSM
    {
        /// <summary>
        /// This is set once by the constructor and read only in HighLightConnection, where stored
        /// identifiers are resolved against it.
        /// </summary>
        private Tekla.Structures.Model.Model TeklaModel
        {
            get;
        }

        /// <summary>
        /// Cosntructor
        /// </summary>
        /// <param name="teklaModel"></param>
        /// <param name="projectDir"></param>
        /// <param name="disableButton"></param>
        public TeklaProjectConnectionsVM(Tekla.Structures.Model.Model teklaModel, string projectDir, ButtonsEmum disableButton = ButtonsEmum.None)
            : base(null, typeof(TeklaProjectSelection), projectDir, "ideacon", "Tekla", disableButton)
        {
            this.TeklaModel = teklaModel;
        }

        /// <summary>
        /// Returns a folder named after the project file, next to it, and creates that folder if it
        /// is absent. Example: D:\Models\Frame.db1 gives D:\Models\Frame.
        /// </summary>
        public static string GetProjectDirectoryPath(string pathProject)
        {
            var projName = Path.GetFileNameWithoutExtension(pathProject);
            var modelDir = Path.GetDirectoryName(pathProject);
            var projDir = Path.Combine(modelDir, projName);

            var newDir = Directory.CreateDirectory(Path.Combine(modelDir, projName));
            return projDir;
        }

        /// <summary>
        ///  Reads all connections in the project directory asynchronously
        /// </summary>
        /// <returns></returns>
        public override Task<IEnumerable<IConnectionVM>> ReadConnectionsAsync(string ideaDirectory)
        {
            // read connections on working thread
            if (!Directory.Exists(ideaDirectory))
            {
                // A missing folder gives a finished task whose result is null, not an empty
                // sequence.
                return Task.FromResult((IEnumerable<IConnectionVM>)null);
            }

            // Where and Select are deferred, so the .selection checks and the ConnectionVMnoSM
            // construction run when the caller enumerates the result, not inside this task.
            return Task.Factory.StartNew(() =>
            {
                try
                {
                    var ideaProjectFiles = Directory.GetFiles(ideaDirectory, $"*.{IdeaProjExt}", SearchOption.TopDirectoryOnly);

                    // needs to be valid connection, when is selection file, idea file must exist
                    char[] charsToTrim = new char[] { ',', '.', ' ' };

                    // A project is kept only if a .selection file exists with its base name after
                    // trailing commas, dots and spaces are trimmed. Example: a base name of
                    // "Frame1. " is kept only if "Frame1.selection" exists in the same folder.
                    return ideaProjectFiles.Where(c => File.Exists(ideaDirectory + "\\" + Path.GetFileNameWithoutExtension(c).TrimEnd(charsToTrim) + ".selection"))
                        .Select(f => (IConnectionVM)new ConnectionVMnoSM(f, typeof(TeklaProjectSelection)));
                }
                catch
                {
                    // Any failure while listing the folder also gives a null result.
                    return null;
                }
            });
        }

        /// <summary>
        /// A null connection selects an empty list, which clears the Tekla selection. Otherwise the
        /// connection's selection file is read and its parts and beams are selected as one list.
        /// </summary>
        public override void HighLightConnection(IConnectionVM conn)
        {
            if (conn == null)
            {
                ArrayList objectsToSelect3 = new ArrayList();
                new ModelObjectSelector().Select(objectsToSelect3);

                return;
            }

            // A connection that VerifyConnection rejects leaves the current selection untouched.
            if (VerifyConnection(conn) == false)
            {
                return;
            }

            // This TeklaProjectSelection reader throws on a missing file, unlike the factory
            // reader.
            var projRead = ReadProjectFromFile(conn.GetSelectionFileName());
            // GetSelection drops identifiers that no longer resolve to a beam or part, so only
            // objects still in the model get selected.
            SelectedItemsInTS items = projRead.SelectionDescriptor.GetSelection(this.TeklaModel);

            // Connection parts come first, then beams. Select replaces the selection with this
            // combined list.
            ArrayList ar = new ArrayList(items.ConnectionParts.ToArray());
            ar.AddRange(items.SelectedBeams.ToArray());
            new ModelObjectSelector().Select(ar);
        }

        public override void GenerateIdeaData(int myDesignCode, IConnectionVM conn, CallerManager CallerManager, Action<bool> callback)
        {
            // This only reports success to the callback; no data is produced here.
            callback.Invoke(true);                 
        }

        public override bool UpdateIdeaData(IConnectionVM conn, CallerManager CallerManager)
        {
            // update means geometry will be updated
            CallerManager.TypeOfPrecedure = TypeOfPrecedure.Update;

            // just update this existing connection, redesign code will be the same
            var updatedConn = GetIdeaData(conn, CallerManager);
            // This is false only for a null connection. Otherwise GetIdeaData returns true or
            // throws, and it opens the IDEA application in editing mode.
            return updatedConn;
        }

        /// <summary>
        /// Opens idea connection file for the parameter itemVW
        /// </summary>
        /// <param name="conn"></param>
        public override void OpenIdeaConnection(IConnectionVM conn)
        {
            if (conn == null)
            {
               return;
            }

            // The wizard is minimized while OpenIdeaConnApp runs and restored after it returns.
            // Topmost is turned off so the restored wizard does not stay above other windows.
            this.ParentWizardForCad.Minimize();
            OpenIdeaConnApp(conn.FileName, null);
            this.ParentWizardForCad.SetTopMost(false);
            this.ParentWizardForCad.UnMinimize();
        }
               
        public override void UpdateItemAndAnalyse(IConnectionVM selectedItem, CallerManager CallerManager)
        {
            // isCalc is true, so the IDEA application is started with the recalculate command and
            // the wizard is not restored.
            bool result = GetIdeaData(selectedItem,CallerManager, true);     
        }


        /// <summary>
        /// Re-exports the connection geometry from Tekla and writes it into the existing IDEA
        /// project, together with loads from an optional load file. It then saves the project and
        /// opens it. CallerManager.ReInputParts goes to the re-export. isCalc chooses between
        /// editing mode and the recalculate command. A null connection returns false; other
        /// failures throw.
        /// </summary>
        public bool GetIdeaData(IConnectionVM conn, CallerManager CallerManager, bool isCalc = false)
        {
            if (conn == null)
            {
                return false;
            }

            // This is fresh connection data built from the current model. It is merged into the
            // opened project at UpdateConnections below.
            var modelerConnData = IxvolixProjectToIdeaCon.ReExportConnection(conn, CallerManager.ReInputParts);

            using (var ideaService = new ConnectionSrv())
            {
                //force checking equilibrium
                foreach (var c in modelerConnData.Connections)
                    c.Value.Header.CheckEquilibrium = true;

                // Equilibrium checking is switched on in the new export data and in both
                // connection collections the opened project holds.
                ideaService.OpenIdeaConProjectFile(conn.FileName);

                foreach (var c in ideaService.ConnProviderService.Model.Data.Connections)
                    c.Value.Header.CheckEquilibrium = true;
                foreach (var c in ideaService.ConDataContract.Connections)
                    c.Value.Header.CheckEquilibrium = true;

                if (File.Exists(conn.FileName))
                {
                    //when we recalculate, we need to delete (re-create) non output files
                    //input must stream, output must not, it breaks the GUI export
                    if (File.Exists(conn.FileName + ".Archiv"))
                        File.Delete(conn.FileName + ".Archiv");
                    if (File.Exists(conn.FileName + ".backup"))
                        File.Delete(conn.FileName + ".backup");
                }
                //we assume that number of connection = number of loads = number of calculations
                var loadFilePath = Path.Combine(ideaService.IdeaProject.ServiceInputParam.StructModelWorkingDirectory,
                    DefaultFileNames.LoadsImportDirectory, 
                    ideaService.ConDataContract.Connections.FirstOrDefault().Value.Header.ConnectionID + ".xml");

                // Both files are named by the ID of the first connection in the data contract,
                // under the working directory's loads-import and summary folders. Example: ID C1
                // gives C1.xml in each. The contract must hold at least one connection for these
                // lookups to work.
                var resultsFilePath = Path.Combine(
                    Path.Combine(ideaService.IdeaProject.ServiceInputParam.StructModelWorkingDirectory, DefaultFileNames.SummaryDirectory),
                    ideaService.ConDataContract.Connections.FirstOrDefault().Value.Header.ConnectionID + ".xml");
                //the analysis will be created newly
                //but results not! delete them first
                if (File.Exists(resultsFilePath))
                    File.Delete(resultsFilePath);

                // Both stay null unless a load file exists that names an existing project with the
                // .ideacon extension. Only then are loads merged after the geometry update.
                ConDataContract loadsProject = null;
                ConnectionLoadInfo loadParameters = null;
                if (File.Exists(loadFilePath))
                {
                    using (FileStream fileStream = new FileStream(loadFilePath, FileMode.Open, FileAccess.Read))
                    {
                        // The load file is read as UTF-16 (Encoding.Unicode), while the selection
                        // files use UTF-8.
                        using (StreamReader stream = new StreamReader(fileStream, System.Text.Encoding.Unicode))
                        {
                            XmlSerializer serializer = new XmlSerializer(typeof(ConnectionLoadInfo));
                            loadParameters = serializer.Deserialize(stream) as ConnectionLoadInfo;

                            // The load info's Description is used as the path of the project file
                            // that supplies the loads.
                            var fileNameLoad = loadParameters.Description;

                            if (loadParameters != null && File.Exists(loadParameters.Description))
                            {
                                var projectName = Path.GetFileNameWithoutExtension(fileNameLoad);
                                // Extraction goes to a new folder under MainTempDirectory. It is
                                // named by the project name plus the first eight characters of a
                                // new GUID, so repeated runs get separate folders.
                                var tmpDirForIdeaProjectExtract = IdeaProject.MainTempDirectory + "\\" + projectName
                                                              + Guid.NewGuid().ToString().Substring(0, 8);
                                var ideaProject = new IdeaProject((IMprlManager)null);
                                IdeaProjectTools.ExtractProjectToDir(fileNameLoad, tmpDirForIdeaProjectExtract);

                                // This takes the first Data.ws* file in the extracted ModelerData
                                // folder. If there is none, the [0] index throws.
                                var wsFile = Directory.GetFiles(Path.Combine(tmpDirForIdeaProjectExtract, "ModelerData"), "Data.ws*",
                                SearchOption.TopDirectoryOnly)[0];

                                // Loads are read only when the source has the .ideacon extension,
                                // compared without case. Any other extension leaves loadsProject
                                // null, so no loads are merged.
                                if (string.Equals(Path.GetExtension(fileNameLoad), ".ideacon",
                                   StringComparison.OrdinalIgnoreCase))
                                {
                                    loadsProject = ConModeler.DataProviderService.ConProjectTools
                                        .ReadConnectionData(wsFile);
                                }

                                ideaProject.Close();
                            }
                        }
                    }
                }

                // Geometry is updated first and loads second, both before CommitChanges, so the
                // commit, the file write and Save include them.
                ideaService.ConnProviderService.UpdateConnections(modelerConnData);
                if (loadsProject != null)
                {
                    ideaService.ConnProviderService.UpdateLoads(loadsProject, loadParameters);
                    //force checking equilibrium
                    foreach (var c in loadsProject.Connections)
                        c.Value.Header.CheckEquilibrium = true;
                }

                ideaService.IdeaProject.CommitChanges();

                ideaService.WriteConDataProjectToFile();

                //save and unlock project file
                ideaService.IdeaProject.Save();
            }
            // The application is opened only after the using block has saved and disposed the
            // service. Editing mode also restores the wizard; calculation mode passes
            // -cmd:recalculate and leaves the wizard as it is.
            if (!isCalc)
            {
                OpenIdeaConnApp(conn.FileName, null);
                this.ParentWizardForCad.SetTopMost(false);
                this.ParentWizardForCad.UnMinimize();
            }
            else
            {
                OpenIdeaConnApp(conn.FileName, "-cmd:recalculate");
            }

            return true;
        }


        /// <summary>
        /// Codes 1, 2, 4, 5 and 6 each have their own text. Every other value, including 0 and 3,
        /// falls back to "ECEN".
        /// </summary>
        private string GetTextOfDesignCode(int designCode)
        {
            switch (designCode)
            {
                case 1:
                    return "US";
                case 2:
                    return "CAN";
                case 4:
                    return "AUS";
                case 5:
                    return "RUS";
                case 6:
                    return "CHN";
            }

            return "ECEN";
        }

        /// <summary>
        /// Creates a new Idea Project within currently checked Tekla connection(s)
        /// </summary>
        /// <returns></returns>
        public override string CreateNewIdeaObject(int myDesignCode, CallerManager CallerManager)
        {
            // An ApplicationException from the export is shown as a Tekla prompt, the wizard is
            // restored and null is returned. Any other exception is shown and rethrown with the
            // wizard still minimized.
            TeklaToIdeaCon teklaIdeaCon;
            try
            {
                // deselect previous idea connection so connection points can be found for sure
                HighLightConnection(null);

                this.ParentWizardForCad.SetTopMost(false);
                this.ParentWizardForCad.Minimize();

                // The export writes into the base class's ExportedConDir. Its ProjectPath becomes
                // the return value.
                teklaIdeaCon = new TeklaToIdeaCon(new SaveToTeklaProjectStrategy(base.ExportedConDir), myDesignCode, true);
                teklaIdeaCon.Export();
            }
            catch (ApplicationException ex)
            {
                Console.WriteLine(ex.Message);
                Tekla.Structures.Model.Operations.Operation.DisplayPrompt(ex.Message);
                this.ParentWizardForCad.UnMinimize();
                ParentWizardForCad.SetTopMost(false);
                return null;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Tekla.Structures.Model.Operations.Operation.DisplayPrompt(ex.Message);
                throw;
            }

            this.ParentWizardForCad.SetTopMost(false);
            this.ParentWizardForCad.UnMinimize();

            if (teklaIdeaCon == null)
            {
                return null;
            }

            return teklaIdeaCon.ProjectPath; 
        }

        #region Serialization

        /// <summary>
        /// Creates a project file
        /// </summary>
        public static void CreateProjectFile(int designCode, IxvolixProject selectionDescriptor, string teklaProject, string fullFileName)
        {
            // Only the file name of the Tekla project is stored, not its folder. The target folder
            // is created when missing, and FileMode.Create overwrites an existing file.
            string teklaFileName = Path.GetFileName(teklaProject);
            TeklaProjectSelection project = CreateProject(designCode, selectionDescriptor, teklaFileName);
            string projectdir = Path.GetDirectoryName(fullFileName);
            if (!Directory.Exists(projectdir))
            {
                Directory.CreateDirectory(projectdir);
            }

            using (StreamWriter stream = new StreamWriter(new FileStream(fullFileName, FileMode.Create, FileAccess.Write), System.Text.Encoding.UTF8))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(TeklaProjectSelection));

                serializer.Serialize(stream, project);
            }
        }

        /// <summary>
        /// Reads the project from specific file
        /// </summary>
        public static TeklaProjectSelection ReadProjectFromFile(string fullFileName)
        {
            // Returns null if the root element is not a TeklaProjectSelection. A missing file or
            // invalid XML throws, unlike IxvolixProjectFactory.ReadProjectFromFile, which returns
            // null.
            using (FileStream fileStream = new FileStream(fullFileName, FileMode.Open, FileAccess.Read))
            {
                using (StreamReader stream = new StreamReader(fileStream, System.Text.Encoding.UTF8))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(TeklaProjectSelection));
                    var project = serializer.Deserialize(stream);
                    fileStream.Close();
                    return project as TeklaProjectSelection;
                }
            }
        }

        /// <summary>
        /// Creates a new Tekla selection project.
        /// </summary>
        /// <param name="designCode">Design code.</param>
        /// <param name="selectionDesc">Selection descriptor.</param>
        /// <param name="teklaProject">Tekla project.</param>
        /// <returns></returns>
        private static TeklaProjectSelection CreateProject(int designCode, IxvolixProject selectionDesc, string teklaProject)
        {
            // Description is the Tekla file name without its extension, so "Frame.db1" gives
            // "Frame".
            return new TeklaProjectSelection()
            {
                Description = Path.GetFileNameWithoutExtension(teklaProject),
                TeklaProjectFileName = teklaProject,
                DesignCode = designCode,
                SelectionDescriptor = selectionDesc
            };
        }

        #endregion
    }

    /// <summary>
    /// This is the XML root read by HighLightConnection. It carries the IxvolixProject as
    /// SelectionDescriptor besides the SelectionProject members.
    /// </summary>
    [Serializable]
    public class TeklaProjectSelection : SelectionProject
    {
        public IxvolixProject SelectionDescriptor { get; set; }
    }


    /// <summary>
    /// Project file for export of connection(s).
    /// </summary>
    [Serializable]
    public class IxvolixProject
    {
        /// <summary>
        /// Gets or sets the connection description.
        /// </summary>
        /// <value>The connection description.</value>
        public string Description
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the name of the tekla project file.
        /// </summary>
        /// <value>The name of the tekla project file.</value>
        public string TeklaProjectFileName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the design code.
        /// </summary>
        /// <value>The design code.</value>
        public int DesignCode
        {
            get;
            set;
        }

        public Tekla.Structures.Geometry3d.Point ConnectionPoint
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the selected beams.
        /// </summary>
        /// <value>The selected beams.</value>
        public List<Tekla.Structures.Identifier> Beams
        { get; set; }

        /// <summary>
        /// Gets or sets the parts.
        /// </summary>
        /// <value>The parts.</value>
        public List<Tekla.Structures.Identifier> Parts
        { get; set; }

        /// <summary>
        /// Save gives a new selection the largest existing Id plus one, and ReadSelectionFiles keys
        /// its dictionary by this value.
        /// </summary>
        public int Id { get; set; }
    }

    /// <summary>
    /// Writes and reads IxvolixProject selection files, with the "selection" extension, in a model
    /// folder.
    /// </summary>
    public static class IxvolixProjectFactory
    {
        /// <summary>
        /// File name extension which is used when saving selection project
        /// </summary>
        private const string extension = "selection";

        /// <summary>
        /// Creates a project file
        /// </summary>
        public static void CreateProjectFile(int designCode,
            Tekla.Structures.Geometry3d.Point connectionPoint, IList<Beam> selectedBeams, IList<Part> connectionParts,
            string teklaProject, string fullFileName)
        {
            // Like the TeklaProjectSelection writer, this keeps only the Tekla file name, creates
            // the folder and overwrites an existing file.
            string teklaFileName = Path.GetFileName(teklaProject);
            var project = CreateProject(designCode, connectionPoint, selectedBeams, connectionParts, teklaFileName);
            string projectdir = Path.GetDirectoryName(fullFileName);

            if (!Directory.Exists(projectdir))
            {
                Directory.CreateDirectory(projectdir);
            }

            using (StreamWriter stream = new StreamWriter(new FileStream(fullFileName, FileMode.Create, FileAccess.Write), System.Text.Encoding.UTF8))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(IxvolixProject));

                serializer.Serialize(stream, project);
            }
        }

        /// <summary>
        /// If path is an existing file, it is overwritten. Otherwise path is a folder and the name
        /// comes from GetBeamsIdsString. A selection without a positive Id gets the largest
        /// readable Id in that folder plus one: Ids 1 and 4 give 5, and an empty folder gives 1.
        /// The new Id is written back to the caller's object.
        /// </summary>
        public static void Save(PrideZa.Tekla.SelectedItemsInTS project, string path)
        {
            string saveTo;
            if (File.Exists(path))
            {
                saveTo = path;
            }
            else
            {
                if (project.Id <= 0)
                {
                    project.Id = GetMaxIndex(path) + 1;
                }

                var beamIdString = IxvolixProjectFactory.GetBeamsIdsString(project);
                saveTo = Path.Combine(path, beamIdString + ".selection");
            }

            // This is the last segment of path: the file name when path was an existing file,
            // otherwise the folder name.
            string teklaFileName = Path.GetFileName(path);
            var selectedFile = CreateProject(project.DesignCode, project.ConnectionPoint, project.SelectedBeams,
                project.ConnectionParts, teklaFileName);
            selectedFile.Id = project.Id;

            using (StreamWriter stream = new StreamWriter(new FileStream(saveTo, FileMode.Create, FileAccess.Write), System.Text.Encoding.UTF8))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(IxvolixProject));

                serializer.Serialize(stream, selectedFile);
            }
        }

        /// <summary>
        /// Files that ReadSelectionFiles cannot read are skipped, so their Ids do not count toward
        /// the maximum.
        /// </summary>
        private static int GetMaxIndex(string path)
        {
            Dictionary<int, PrideZa.Tekla.SelectedItemsInTS> selections = ReadSelectionFiles(path);
            if (selections.Count == 0)
            {
                return 0;
            }

            return selections.Keys.Max();
        }

        /// <summary>
        /// Sorting makes the name independent of selection order. Only beams count, not parts, and
        /// equal beam sets give the same name. The joined string's hash code is written in
        /// uppercase hex: a hash of 255 gives "FF" and -1 gives "FFFFFFFF".
        /// </summary>
        public static string GetBeamsIdsString(PrideZa.Tekla.SelectedItemsInTS project)
        {
            List<string> beamIds = new List<string>();
            foreach (var b in project.SelectedBeams)
            {
                beamIds.Add(b.Identifier.ToString());
            }

            beamIds.Sort();
            var s = string.Join("-", beamIds.ToArray());
                       
            return string.Format("{0:X}", s.GetHashCode());
        }

        /// <summary>
        /// Each file is resolved against a new Model, so identifiers are looked up in the currently
        /// open Tekla model. A file that fails to parse yields null, and calling GetSelection on it
        /// throws. That exception is caught, as is the one from an Id already in the dictionary.
        /// Such files are skipped silently, and a missing folder gives an empty dictionary.
        /// </summary>
        public static Dictionary<int, PrideZa.Tekla.SelectedItemsInTS> ReadSelectionFiles(string path)
        {
            Dictionary<int, PrideZa.Tekla.SelectedItemsInTS> ret = new Dictionary<int, PrideZa.Tekla.SelectedItemsInTS>();
            if (Directory.Exists(path))
            {
                foreach (var file in Directory.GetFiles(path, "*" + extension))
                {
                    if (File.Exists(file))
                    {
                        try
                        {
                            var modelProject = ReadProjectFromFile(file).GetSelection(new Tekla.Structures.Model.Model());
                            ret.Add(modelProject.Id, modelProject);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Reads the project from specific file
        /// </summary>
        /// <param name="fullFileName"></param>
        /// <returns></returns>
        public static IxvolixProject ReadProjectFromFile(string fullFileName)
        {
            // Any exception, including a missing file or invalid XML, is swallowed and gives null.
            // A root element of another type also gives null through the as cast.
            try
            {
                using (FileStream fileStream = new FileStream(fullFileName, FileMode.Open, FileAccess.Read))
                {
                    using (StreamReader stream = new StreamReader(fileStream, System.Text.Encoding.UTF8))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(IxvolixProject));
                        var project = serializer.Deserialize(stream);
                        fileStream.Close();
                        return project as IxvolixProject;
                    }
                }
            }
            catch
            { }

            return null;
        }

        /// <summary>
        /// Creates a new ECC project.
        /// </summary>
        /// <param name="designCode">Design code.</param>
        /// <param name="connectionPoint">Connection point.</param>
        /// <param name="selectedBeams">Selected beams.</param>
        /// <param name="connectionParts">Connection parts.</param>
        /// <param name="teklaProject">Tekla project.</param>
        /// <returns>New Ixvolix project.</returns>
        private static IxvolixProject CreateProject(int designCode, Tekla.Structures.Geometry3d.Point connectionPoint,
            IList<Beam> selectedBeams, IList<Part> connectionParts, string teklaProject)
        {
            // Only identifiers are stored, so the file can be resolved again later through
            // GetSelection. Description and Id are left unset here, and Save assigns Id
            // afterwards.
            var beamIds = new List<Tekla.Structures.Identifier>(selectedBeams.Count);
            beamIds.AddRange(selectedBeams.Select(bm => bm.Identifier));
            var partIds = new List<Tekla.Structures.Identifier>(selectedBeams.Count);
            partIds.AddRange(connectionParts.Select(p => p.Identifier));
            return new IxvolixProject()
            {
                TeklaProjectFileName = teklaProject,
                DesignCode = designCode,
                ConnectionPoint = connectionPoint,
                Beams = beamIds,
                Parts = partIds
            };
        }
    }

    /// <summary>
    /// These methods convert between the stored identifier form and the live SelectedItemsInTS
    /// form.
    /// </summary>
    static class MyExtensions
    {
        internal static IxvolixProject ToIxvolixSelection(this PrideZa.Tekla.SelectedItemsInTS src)
        {
            // The point is copied into a new Point and the beams and parts are reduced to
            // identifiers. TeklaProjectFileName is empty, and Id and Description stay at their
            // defaults.
            return new IxvolixProject()
            {
                ConnectionPoint = new Tekla.Structures.Geometry3d.Point(src.ConnectionPoint),
                Beams = src.SelectedBeams.Select(b => b.Identifier).ToList(),
                Parts = src.ConnectionParts.Select(b => b.Identifier).ToList(),
                DesignCode = src.DesignCode,
                TeklaProjectFileName = string.Empty
            };
        }

        /// <summary>
        /// Gets selection
        /// </summary>
        /// <returns>Selected items</returns>
        internal static PrideZa.Tekla.SelectedItemsInTS GetSelection(this IxvolixProject ixvolix, Tekla.Structures.Model.Model model)
        {
            // Each stored identifier is looked up with SelectModelObject. Ones that resolve to
            // nothing, or to an object of the wrong type, are skipped, so the lists can be shorter
            // than the stored ones.
            PrideZa.Tekla.SelectedItemsInTS ret = new PrideZa.Tekla.SelectedItemsInTS();

            ret.DesignCode = ixvolix.DesignCode;
            ret.ConnectionPoint = new Tekla.Structures.Geometry3d.Point(ixvolix.ConnectionPoint);
            List<Tekla.Structures.Model.Beam> beams = new List<Tekla.Structures.Model.Beam>();
            foreach (var id in ixvolix.Beams)
            {
                if (model.SelectModelObject(id) is Tekla.Structures.Model.Beam beam)
                {
                    beams.Add(beam);
                }
            }
            ret.SelectedBeams = beams;

            List<Tekla.Structures.Model.Part> parts = new List<Tekla.Structures.Model.Part>();
            foreach (var id in ixvolix.Parts)
            {

                if (model.SelectModelObject(id) is Tekla.Structures.Model.Part part)
                {
                    parts.Add(part);
                }
            }
            ret.ConnectionParts = parts;
            // Id is copied so that ReadSelectionFiles can key its dictionary by it.
            ret.Id = ixvolix.Id;
            return ret;
        }
    }
}
