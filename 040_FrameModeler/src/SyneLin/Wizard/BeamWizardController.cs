/*
 * Runs a multi-page wizard for the wsBeam structure type and hands every other structure type to
 * the base controller. Pages are built on first request, cached by id, and reached through a fixed
 * opening sequence, after which the shared data view model names the next or previous page. Before
 * the beam page is shown, the structural model is turned into frame data, sometimes on a
 * background task after the model input has been generated, and this frame data fills the view
 * model that the later pages share. Finish makes sure the service input exists, writes the user's
 * edits into frame data, merges them with an existing .ideaBeam file next to the source file when
 * overwriting is off, and then serializes and compresses a new project archive.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GALVENO;
using GALVENO.ArchiveTools;
using CI.Common;
using CI.ProjectData;
using GALVENO.Services.Common;
using FrameModeler.DataProviderService;
using FrameModeler.DataProviderService.Data;
using FrameModeler.Properties;
using FrameModeler.Tools;
using FrameModeler.Wizard.Beam;
using SyneLin.Common;
using SyneLin.Controls;
using SyneLin.MprlModel.StorageManager;
using SyneLin.OpenModel.Message;
using SyneLin.WsLibCssService;
using PrideZa.Diagnostics;

namespace SyneLin.Wizard
{
    /// <summary>
    /// Extends the base wizard controller with wsBeam-specific page creation, navigation and
    /// project file output.
    /// </summary>
    public class BeamWizardController : BIMWizardController
    {

        /// <summary>
        /// All arguments go to the base controller; dataWizardVM stays null here and is created
        /// later by NextPage, GetFrameData or Finish.
        /// </summary>
        public BeamWizardController(BIMWizardVM data, IDEAStructureType structureType, IStructModelGenerator modelGenerator = null, BIMWizardVM.CreateIOM myCreateIOM = null)
            : base(data, structureType, modelGenerator, myCreateIOM)
        {

        }

        /// <summary>
        /// View model shared by every beam page after the design code step; it must exist before
        /// NextPage or BackPage reach their default branches, which ask it for page names.
        /// </summary>
        public DataWizardVM dataWizardVM { get; set; }

        private static string IdeaInstallDir = string.Empty;

        /// <summary>
        /// Cached conversion result; once it is non-null, CreateFrameData skips conversion, so
        /// every later call reuses the first successful result.
        /// </summary>
        private FrameData frameData = null;

        /// <summary>
        /// Looks the id up in the page cache and builds the page only on a miss. The beam page is
        /// the exception: it is built asynchronously after the frame data step and delivered from
        /// inside that step's callback. Any id not matched by a case falls to the default first
        /// page and is cached under that id.
        /// </summary>
        public override void GetPage(string id, Action<IWizardPage> callback)
        {
            // Caching means each page is constructed once, so returning to a page shows the same
            // instance with the values already entered.
            if (!myPages.ContainsKey(id))
            {
                // Beam pages share a 660 x 560 size, while the design code page (860 x 500) and
                // the default page (860 x 600) set their own sizes.
                int beamPagesWidth = 660;
                int beamPagesHeigth = 560;
                IWizardPage pg = null;
                switch (id)
                {
                    case "DesignCodePageControl":
                        pg = new DesignCodePageBIMWizard(myData);
                        (pg as System.Windows.Controls.UserControl).Width = 860;
                        (pg as System.Windows.Controls.UserControl).Height = 500;
                        break;
                    case "BeamPageControl":
                        // The page is created only when the data step calls back; if model
                        // creation or input building does not succeed, that callback is not
                        // invoked and no page reaches the caller.
                        BeamDataControl(b =>
                        {
                            pg = BeamPageControl();
                            // The page is added here because the return below skips the common
                            // cache insertion at the end of the switch.
                            if (pg != null)
                                myPages.Add(id, pg);
                            this.ActPage = pg;
                            this.ActPage.PageLayout = myPageLayout;
                            (pg as System.Windows.Controls.UserControl).Width = beamPagesWidth;
                            (pg as System.Windows.Controls.UserControl).Height = beamPagesHeigth;
                            pg.PageLayout = myPageLayout;
                            callback(pg);
                        });
                        // Returning stops the common code from running with a null page; the page
                        // is handed over by the lambda above.
                        return;
                    case "FirstFromIOM":
                        pg = new FirstPageImportFromIOM(dataWizardVM);
                        (pg as System.Windows.Controls.UserControl).Width = beamPagesWidth;
                        (pg as System.Windows.Controls.UserControl).Height = beamPagesHeigth;
                        pg.PageLayout = myPageLayout;
                        break;
                    case "First":
                        pg = new FirstPage(dataWizardVM);
                        (pg as System.Windows.Controls.UserControl).Width = beamPagesWidth;
                        (pg as System.Windows.Controls.UserControl).Height = beamPagesHeigth;
                        pg.PageLayout = myPageLayout;
                        break;
                    case "Material":
                        pg = new MaterialPage(dataWizardVM);
                        (pg as System.Windows.Controls.UserControl).Width = beamPagesWidth;
                        (pg as System.Windows.Controls.UserControl).Height = beamPagesHeigth;
                        pg.PageLayout = myPageLayout;
                        break;
                    case "UserForcesLoadCaseSelection":
                        pg = new BeamUserForcesPageBIMWizard(myData, dataWizardVM);
                        (pg as System.Windows.Controls.UserControl).Width = beamPagesWidth;
                        (pg as System.Windows.Controls.UserControl).Height = beamPagesHeigth;
                        pg.PageLayout = myPageLayout;
                        break;
                    case "Single":
                        pg = new SingleBeamPage(dataWizardVM);
                        (pg as System.Windows.Controls.UserControl).Width = beamPagesWidth;
                        (pg as System.Windows.Controls.UserControl).Height = beamPagesHeigth;
                        pg.PageLayout = myPageLayout;
                        break;
                    case "SinglePrefab":
                        pg = new SinglePrefabBeamPage(dataWizardVM);
                        (pg as System.Windows.Controls.UserControl).Width = beamPagesWidth;
                        (pg as System.Windows.Controls.UserControl).Height = beamPagesHeigth;
                        pg.PageLayout = myPageLayout;
                        break;
                    case "ContinuousPrefab":
                        pg = new ContinuousPrefabBeamPage(dataWizardVM);
                        (pg as System.Windows.Controls.UserControl).Width = beamPagesWidth;
                        (pg as System.Windows.Controls.UserControl).Height = beamPagesHeigth;
                        pg.PageLayout = myPageLayout;
                        break;
                    case "Continuous":
                        pg = new ContinuousBeamPage(dataWizardVM);
                        (pg as System.Windows.Controls.UserControl).Width = beamPagesWidth;
                        (pg as System.Windows.Controls.UserControl).Height = beamPagesHeigth;
                        pg.PageLayout = myPageLayout;
                        break;
                    case "ConstructionStages":
                        pg = new ConstructionStagePage(dataWizardVM);
                        (pg as System.Windows.Controls.UserControl).Width = beamPagesWidth;
                        (pg as System.Windows.Controls.UserControl).Height = beamPagesHeigth;
                        pg.PageLayout = myPageLayout;
                        break;
                    case "ConstructionStagesPrefabBeam":
                        pg = new ConstructionStagePrefabPage(dataWizardVM);
                        (pg as System.Windows.Controls.UserControl).Width = beamPagesWidth;
                        (pg as System.Windows.Controls.UserControl).Height = beamPagesHeigth;
                        pg.PageLayout = myPageLayout;
                        break;
                    case "Combi":
                        pg = new CombiBeamPage(dataWizardVM);
                        (pg as System.Windows.Controls.UserControl).Width = beamPagesWidth;
                        (pg as System.Windows.Controls.UserControl).Height = beamPagesHeigth;
                        pg.PageLayout = myPageLayout;
                        break;
                    case "Cantilevers":
                        pg = new CantileversBeamPage(dataWizardVM);
                        (pg as System.Windows.Controls.UserControl).Width = beamPagesWidth;
                        (pg as System.Windows.Controls.UserControl).Height = beamPagesHeigth;
                        pg.PageLayout = myPageLayout;
                        break;
                    case "GlobalAxisPrefab":
                        pg = new GlobalTimeAxisContinuousBeamPage(dataWizardVM);
                        (pg as System.Windows.Controls.UserControl).Width = beamPagesWidth;
                        (pg as System.Windows.Controls.UserControl).Height = beamPagesHeigth;
                        pg.PageLayout = myPageLayout;
                        break;
                    case "LocalTimeAxis":
                        pg = new LocalTimeAxisPage(dataWizardVM);
                        (pg as System.Windows.Controls.UserControl).Width = beamPagesWidth;
                        (pg as System.Windows.Controls.UserControl).Height = beamPagesHeigth;
                        pg.PageLayout = myPageLayout;
                        break;
                    // Every id without its own case, including the empty id, gets the generic
                    // first page.
                    default:
                        pg = new FirstPageBIMWizard(myData);
                        (pg as System.Windows.Controls.UserControl).Width = 860;
                        (pg as System.Windows.Controls.UserControl).Height = 600;
                        pg.PageLayout = myPageLayout;
                        break;
                }
                if (pg != null)
                    myPages.Add(id, pg);
            }
            // After a miss this finds the page just added. OnChangePage receives the old and new
            // pages before ActPage is updated, so the callback runs with the new page already
            // current.
            if (myPages.ContainsKey(id))
            {
                this.OnChangePage(this.ActPage, myPages[id]);
                this.ActPage = myPages[id];
                callback(myPages[id]);
                return;
            }
            // Reached only when no page is cached under the id.
            callback(null);
        }

        /// <summary>
        /// The beam page is built from both the base wizard data and the shared view model.
        /// </summary>
        private IWizardPage BeamPageControl()
        {

            return new BeamPageBIMWizard(myData, dataWizardVM);
        }

        /// <summary>
        /// Without a CreateIOM delegate, frame data is converted synchronously with no progress
        /// reporting and the callback runs at once on the calling thread. With a delegate, work
        /// starts only when no IdeaProject exists yet; otherwise nothing runs and the callback is
        /// not invoked.
        /// </summary>
        private void BeamDataControl(Action<bool> callback)
        {
            if (this.myData.myCreateIOM == null)
            {
                CreateFrameData(null);
                callback(true);
            }
            else
            {
                // Forwards each progress report's amount into TheProgress so the wizard can show
                // conversion progress.
                IDEAProgress progress = new IDEAProgress(percent =>
                {
                    this.myData.TheProgress = percent.CurrentProgressAmount;

                });
                if (myData.IdeaProject == null)
                {
                    // Model generation, input building and conversion run on a pool thread so the
                    // UI thread stays free while they work.
                    System.Threading.Tasks.Task.Factory.StartNew(() =>
                    {
                        this.myData.myCreateIOM(this.myData.IIOMSettings, progress);
                        if (myData.IIOMSettings.CreatedSuccessfully)
                        {
                            bool ok = false;
                            // A failure while building the service input is logged with its
                            // message and stack trace; ok stays false, so no conversion happens
                            // and the callback is not invoked.
                            try
                            {
                                ok = this.myData.CreateServiceInputParam(progress);
                            }
                            catch (Exception ex)
                            {
                                string text = "Error : ";
                                text += ex.Message;
                                text += " Line: ";
                                text += ex.StackTrace;
                                this.ideaLogger.LogInformation(text);
                            }
                            if (ok)
                            {
                                CreateFrameData(progress);
                                // The callback creates WPF controls, so it is queued on the UI
                                // dispatcher instead of being run on the pool thread.
                                System.Windows.Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (System.Threading.ThreadStart)delegate () { callback(true); });
                            }
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Picks the export strategy, makes sure in-memory storage exists and converts only when no
        /// frame data is cached yet. The strategy is empty by default. For BIMWizardVMWsBeam data
        /// it is the view model's ExportItemStratery, replaced by "AdvanceDesign" when the first
        /// project data container has that description.
        /// </summary>
        private void CreateFrameData(IDEAProgress progress)
        {
            string exportDataStrategy = string.Empty;
            if (myData is BIMWizardVMWsBeam)
            {
                exportDataStrategy = (myData is BIMWizardVMWsBeam) ? (myData as BIMWizardVMWsBeam).ExportItemStratery : string.Empty;
                // When there is no IProjectData container, the null-conditional yields null, the
                // comparison is false and the strategy stays as read above.
                if (myData.IdeaProject.ServiceInputParam.StructuralModel.ContainerStorage.GetContainer<IProjectData>().FirstOrDefault()?.Description == "AdvanceDesign")
                {
                    exportDataStrategy = "AdvanceDesign";
                }
            }

            // Passed by value, so the ref update inside the conversion changes GetFrameData's
            // parameter, not this local.
            IList<ImportNonconformity> importNonconformities = null;

            this.myData.ProgressHeader = string.Format("{0} ", Resources.FrameDataFromIOMProgress);

            // Storage is created only when absent, so an existing storage and its contents are
            // kept.
            if (MprlSimpleService.MprlStorage == null)
            {
                MprlSimpleService.InitializeDataStorage(StorageType.OnlyInMemory);
            }
            if (frameData == null)
                GetFrameData(progress, exportDataStrategy, importNonconformities);
        }

        /// <summary>
        /// Stores the conversion result in the field. A null result leaves the view model untouched
        /// and the field null, so the next CreateFrameData tries again. On success, progress is set
        /// to 90, the view model is created if needed and is filled with the frame data and the
        /// nonconformities collected during conversion.
        /// </summary>
        private void GetFrameData(IDEAProgress progress, string exportDataStrategy, IList<ImportNonconformity> importNonconformities)
        {
            frameData = Convertor_IOM_FrameData.UpdateFrameFromSM(myData.IdeaProject.ServiceInputParam, exportDataStrategy, progress, ref importNonconformities);
            
            if (frameData != null)
            {
                if (progress != null)
                    progress.Report(new IDEAProgressReport() { CurrentProgressAmount = 90 });
                
                if (dataWizardVM == null)
                    dataWizardVM = new DataWizardVM(Common.Units.LibraryI);
                
                dataWizardVM.SetWizardData(frameData, importNonconformities);
            }
        }

        /// <summary>
        /// For wsBeam the order is fixed as empty id, then design code, then beam page, then
        /// FirstFromIOM; after that the view model chooses. The view model is created up front
        /// because the default branch needs it.
        /// </summary>
        public override void NextPage(string actualId, Action<IWizardPage> callback)
        {
            switch (this.structureType)
            {
                case GALVENO.IDEAStructureType.wsBeam:
                    if (dataWizardVM == null)
                        dataWizardVM = new DataWizardVM(Common.Units.LibraryI);
                    switch (actualId)
                    {
                        case "":
                            GetPage("DesignCodePageControl", (pg) => { callback(pg); });
                            break;
                        case "DesignCodePageControl":
                            GetPage("BeamPageControl", (pg) => { callback(pg); });
                            break;
                        case "BeamPageControl":
                            GetPage("FirstFromIOM", (pg) => { callback(pg); });
                            break;
                        default:
                            string name = dataWizardVM.GetNextPageName(actualId);
                            GetPage(name, (pg) => { callback(pg); });
                            break;
                    }
                    break;
                default:
                    base.NextPage(actualId, (pg) => { callback(pg); });
                    break;
            }
        }

        /// <summary>
        /// Mirrors the fixed part of NextPage; every other page asks the view model, which NextPage
        /// has already created by the time any such page is shown.
        /// </summary>
        public override void BackPage(string actualId, Action<IWizardPage> callback)
        {
            if (this.structureType == GALVENO.IDEAStructureType.wsBeam)
            {
                switch (actualId)
                {
                    case "BeamPageControl":
                        GetPage("DesignCodePageControl", (pg) => { callback(pg); });
                        break;
                    case "FirstFromIOM":
                        GetPage("BeamPageControl", (pg) => { callback(pg); });
                        break;
                    default:
                        GetPage(dataWizardVM.GetBackPageName(actualId), (pg) => { callback(pg); });
                        break;
                }

            }
            else
            {
                base.BackPage(actualId, (pg) => { callback(pg); });
            }
        }

        /// <summary>
        /// Runs synchronously on the calling thread and returns true on every path that does not
        /// throw; when no service input can be produced, nothing is written.
        /// </summary>
        public override bool Finish()
        {
            IDEAProgress progress = new IDEAProgress(percent =>
            {
                this.myData.TheProgress = percent.CurrentProgressAmount;

            });
            // If the wizard never built the service input, the model and input parameters are
            // generated here, reporting through the same progress handler as BeamDataControl.
            if (this.myData.IdeaProject.ServiceInputParam == null)
            {
                this.myData.myCreateIOM(this.myData.IIOMSettings, progress);
                if (this.myData.IIOMSettings.CreatedSuccessfully)
                {
                    this.myData.CreateServiceInputParam(progress);
                }
            }
            if (this.myData.IdeaProject.ServiceInputParam != null)
            {
                if (structureType == GALVENO.IDEAStructureType.wsBeam)
                {
                    // Covers finishing without visiting the beam page: the view model is created
                    // first, so CreateFrameData fills this instance, provided no frame data was
                    // cached before.
                    if (dataWizardVM == null)
                    {
                        dataWizardVM = new DataWizardVM(Common.Units.LibraryI);
                        CreateFrameData(null);
                    }
                    FrameData modelerData = dataWizardVM.FrameDataFromIOP;
                    if (MprlSimpleService.MprlStorage == null)
                    {
                        MprlSimpleService.InitializeDataStorage(StorageType.OnlyInMemory);
                    }
                    // Writes the values edited on the wizard pages into the frame data taken from
                    // the view model.
                    dataWizardVM.UpdateTo(modelerData);
                    
                    // Trailing commas, dots and spaces are trimmed from the base name, for example
                    // "C:\P\Bridge..ifc" gives "Bridge." and then "Bridge", so the output is
                    // "C:\P\Bridge.ideaBeam".
                    char[] trimCharArray = new char[]{ ',', '.', ' ' };
                    string projFileDir = Path.GetDirectoryName(this.myData.IIOMSettings.FileName);
                    string projFileName = Path.GetFileNameWithoutExtension(this.myData.IIOMSettings.FileName).TrimEnd(trimCharArray);
                    string projFileNameFull = projFileDir + @"\" + projFileName + @".ideaBeam";

                    // A new GUID folder under local application data keeps each Finish run's
                    // working files apart.
                    var projTempDir = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SYNELIN"), Guid.NewGuid().ToString());
                    bool ProjFIleWasCreatePreviosly = false;
                    IdeaProject ideaProject = null;
                    try
                    {
                        // An existing project is reused only when overwriting is off. It is
                        // extracted into the temp folder and updated, and it replaces the new data
                        // only when both have the same beam count. The update flag is set either
                        // way, so the extracted folders are reused rather than created.
                        if (File.Exists(projFileNameFull) && !this.myData.OverwriteExistProjectFile)
                        {
                            FrameData existingmodelerData = GetModelerData(ref ideaProject, projFileNameFull, ref projTempDir);
                            UpdateModelerData(existingmodelerData, modelerData);
                            if (existingmodelerData.Beam.Count == modelerData.Beam.Count)
                                modelerData = existingmodelerData;
                            ProjFIleWasCreatePreviosly = true;
                        }
                        CreatewsBeamProjFile(modelerData, projFileNameFull, ProjFIleWasCreatePreviosly, projTempDir);
                    }
                    finally
                    {
                        if (ideaProject != null)
                        {
                            ideaProject.Close();
                        }
                        else if (Directory.Exists(projTempDir))
                        {
                            Directory.Delete(projTempDir, true);
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Merges the new data into the existing file's data only when both have the same number of
        /// beams; otherwise the method returns and changes nothing. User-defined forces are always
        /// replaced. Materials, nodes and beams must already exist under the same key, otherwise an
        /// InvalidOperationException aborts Finish. Cross sections, load groups and load cases are
        /// added when they are new.
        /// </summary>
        private void UpdateModelerData(FrameData existingmodelerData, FrameData modelerData)
        {
            if (existingmodelerData.Beam.Count != modelerData.Beam.Count)
            {
                return;
            }
            // The three user-defined force values are copied as whole references, not merged item
            // by item.
            existingmodelerData.UserDefinedForces = modelerData.UserDefinedForces;
            existingmodelerData.UserDefinedForcesLoadCase = modelerData.UserDefinedForcesLoadCase;
            existingmodelerData.UserDefinedForcesPositions = modelerData.UserDefinedForcesPositions;
            foreach (var item in modelerData.Material)
            {
                var itemNew = item.Value;
                MaterialData itemFromFile;
                if (!existingmodelerData.Material.TryGetValue(item.Key, out itemFromFile))
                {
                    throw new InvalidOperationException(string.Format("Can not find updated crossect id = '{0}'", item.Key));
                }
                existingmodelerData.Material[item.Key] = itemNew;
            }
            foreach (var item in modelerData.CrossSection)
            {
                var itemNew = item.Value;
                CrossSectionData itemFromFile;
                if (!existingmodelerData.CrossSection.TryGetValue(item.Key, out itemFromFile))
                {
                    existingmodelerData.CrossSection.Add(item.Key, itemNew);
                }
                existingmodelerData.CrossSection[item.Key] = itemNew;
            }
            foreach (var item in modelerData.Node)
            {
                var itemNew = item.Value;
                NodeData itemFromFile;
                if (!existingmodelerData.Node.TryGetValue(item.Key, out itemFromFile))
                {
                    throw new InvalidOperationException(string.Format("Can not find updated node id = '{0}'", item.Key));
                }
                existingmodelerData.Node[item.Key] = itemNew;
            }
            foreach (var item in modelerData.Beam)
            {
                var itemNew = item.Value;
                BeamData itemFromFile;
                if (!existingmodelerData.Beam.TryGetValue(item.Key, out itemFromFile))
                {
                    throw new InvalidOperationException(string.Format("Can not find updated beam id = '{0}'", item.Key));
                }
                existingmodelerData.Beam[item.Key] = itemNew;
            }
            foreach (var item in modelerData.LoadGroup)
            {
                var itemNew = item.Value;
                LoadGroupData itemFromFile;
                if (!existingmodelerData.LoadGroup.TryGetValue(item.Key, out itemFromFile))
                {
                    existingmodelerData.LoadGroup.Add(item.Key, itemNew);
                }
                existingmodelerData.LoadGroup[item.Key] = itemNew;
            }
            foreach (var item in modelerData.LoadCase)
            {
                var itemNew = item.Value;
                LoadCaseData itemFromFile;
                if (!existingmodelerData.LoadCase.TryGetValue(item.Key, out itemFromFile))
                {
                    existingmodelerData.LoadCase.Add(item.Key, itemNew);
                }
                existingmodelerData.LoadCase[item.Key] = itemNew;
            }
            
            modelerData = existingmodelerData;
        }

        /// <summary>
        /// Extracts the archive into the given folder, then deserializes the first file matching
        /// "Data.ws*" in the modeler data subfolder. If no such file exists, indexing the empty
        /// result throws. The opened project is returned by ref so Finish can close it.
        /// </summary>
        private FrameData GetModelerData(ref IdeaProject ideaProject, string filename, ref string tempExistDir)
        {
            ExtraxtToDir(ref ideaProject, filename, tempExistDir);

            FrameData modelerDataFromFile;

            using (FileStream fs = File.OpenRead(Directory.GetFiles(Path.Combine(tempExistDir, DefaultFileNames.ModelerDataDirectory), "Data.ws*", SearchOption.TopDirectoryOnly)[0]))
            {
                modelerDataFromFile = DataSerializer<FrameData>.ReadXML(fs);
            }
            return modelerDataFromFile;
        }

        /// <summary>
        /// Creates a project that deletes its working folder when closed and opens the archive into
        /// projectWorkingDir.
        /// </summary>
        internal static void ExtraxtToDir(ref IdeaProject ideaProject, string projectFileName, string projectWorkingDir)
        {
            ideaProject = new IdeaProject(null);

            ideaProject.DeleteTempDirOnClose = true;
            ideaProject.Open(projectFileName, projectWorkingDir);
        }

        /// <summary>
        /// Builds the archive layout in projTempDir, with the frame data serialized as XML to
        /// ModelerData\Data.wsBeam, then compresses the whole folder into the project file. New
        /// folders are created only when no extracted project is being updated.
        /// </summary>
        private static void CreatewsBeamProjFile(FrameData modelerData, string tempFileName, bool update, string projTempDir)
        {
            ISTools.UpdateISInfo(modelerData);
            if (!update)
                Directory.CreateDirectory(projTempDir);

            var modelerDataDir = Path.Combine(projTempDir, "ModelerData");
            if (!update)
                Directory.CreateDirectory(modelerDataDir);

            var modelerDataFilePath = Path.Combine(modelerDataDir, "Data.wsBeam");
            // An old data file is deleted first, because FileMode.CreateNew throws when the file
            // already exists.
            if (File.Exists(modelerDataFilePath))
                File.Delete(modelerDataFilePath);

            using (FileStream fs = new FileStream(modelerDataFilePath, FileMode.CreateNew, FileAccess.Write))
            {
                //serialize Frame to Data.wsBeam
                DataSerializer<FrameData>.WriteXML(fs, modelerData);
                fs.Close();
            }

            // The "-t7z" switch selects the 7z archive type for the project file written at
            // tempFileName.
            ProjectCompressor projectCompressor = new ProjectCompressor();
            projectCompressor.Compress(projTempDir, tempFileName, "-t7z", false);
        }

    }
}
