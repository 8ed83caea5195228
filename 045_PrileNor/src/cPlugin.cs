/*
 * Links ETABS to an external application through a gRPC-hosted BIM plugin, and exports the current
 * ETABS selection as an OpenModel with its results and messages. ETABS calls cPlugin.Main, which
 * registers an assembly resolver and asks PrideZaClient.GetClient for the one shared client. That
 * client's StartPrideZa builds a hosting from a PluginFactory, and the factory creates the
 * ETABS_PrideZa objects that answer import, selection and activation requests. ETABS object names
 * and the integer ids the linked application uses are kept apart by a ConversionTable, which is
 * loaded from and saved to a folder derived from the model file name. The static client is reset
 * to null when the hosting reports Closed, so the next Main starts a fresh link.
 */
using ETABSv1;
using PrideZa.Diagnostics;
using PrideZa.Diagnostics.PluginAdapter;
using PrideZa.Plugin;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using CI.Common;
using System.Linq;

namespace PrileNor
{
    /// <summary>
    /// Holds four name-to-id dictionaries for members, points, cross-sections and materials; both
    /// constructors call Init, so a new table always starts with four empty, non-null dictionaries.
    /// </summary>
    [Serializable]
    public class ConversionTable
    {
        /// <summary>
        /// Maps ETABS frame object names to member ids; GetActiveSelection reads it by name and
        /// ActivateInBIM reads it back by id through GetSaveKey.
        /// </summary>
        public ConversionDictionaryString TableMembers { get; set; }

        /// <summary>
        /// Maps ETABS point object names to connection point ids, used the same way as
        /// TableMembers.
        /// </summary>
        public ConversionDictionaryString TablePoints3D { get; set; }

        /// <summary>
        /// Filled by Merge with the cross-sections reported by the linked project in
        /// UpdateMaterialsCssFromPrideZa.
        /// </summary>
        public ConversionDictionaryString TableCrossSection { get; set; }

        /// <summary>
        /// Filled by Merge with the materials reported by the linked project in
        /// UpdateMaterialsCssFromPrideZa.
        /// </summary>
        public ConversionDictionaryString TableMaterials { get; set; }

        public ConversionTable()
        {
            Init();
        }

        /// <summary>
        /// Construktor of conversion talbe 
        /// </summary>
        /// <param name="sourceProjectPathInp"></param>
        public ConversionTable(string sourceProjectPathInp)
        {
            Init();
        }

        /// <summary>
        /// Replaces all four dictionaries, so calling it on a filled table discards every mapping
        /// it held.
        /// </summary>
        internal void Init()
        {
            TableMembers = new ConversionDictionaryString();
            TablePoints3D = new ConversionDictionaryString();
            TableCrossSection = new ConversionDictionaryString();
            TableMaterials = new ConversionDictionaryString();
        }
    }

    /// <summary>
    /// Entry class loaded by ETABS; the host calls Main to start the link, Info for the display
    /// text and Finish at the end.
    /// </summary>
    public class cPlugin
    {
        private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("bim.etabs");

        /// <summary>
        /// Returns a fresh instance on every call; all link state lives in the static
        /// PrideZaClient, not here.
        /// </summary>
        public static cPlugin New()
        {
            return new cPlugin();
        }

        /// <summary>
        /// Runs the debugger hook first, then puts the resolver in place before any link type is
        /// touched, and only then creates or reuses the client.
        /// </summary>
        public void Main(ref cSapModel sapModel, ref cPluginCallback ISapPlugin)
        {
            Tools.AttachDebugger("IDEA_BIM_MODE");
            // Removing the handler before adding it keeps exactly one registration when Main runs
            // more than once; removing a handler that is not attached does nothing.
            AppDomain.CurrentDomain.AssemblyResolve -= PrideZa.Public.Tools.AssemblyResolver.Domain_AssemblyResolve;
            AppDomain.CurrentDomain.AssemblyResolve += PrideZa.Public.Tools.AssemblyResolver.Domain_AssemblyResolve;
            // Reuses the running client if one exists, so a second Main while linked starts no
            // second hosting; the returned client is not kept here.
            PrideZaClient.GetClient(ref sapModel, ref ISapPlugin);
        }

        /// <summary>
        /// Sets the text passed back through the ref parameter and returns 0.
        /// </summary>
        public int Info(ref string Text)
        {
            Text = "PrideZa Checkbot";
            return 0;
        }

        public void Finish(int iVal)
        {
        }
    }

    /// <summary>
    /// Communication client with PrideZa
    /// </summary>
    public class PrideZaClient
    {
        /// <summary>
        /// Singleton of CI client
        /// </summary>
        private static PrideZaClient client;

        #region Variables

        /// <summary>
        /// CI IPC messages hosting
        /// </summary>
        private IBIMPluginHosting feaAppHosting;

        /// <summary>
        /// ETABS model
        /// </summary>
        private cSapModel sapModel;

        /// <summary>
        /// Plugin Callback
        /// </summary>
        private cPluginCallback sapPlugin;

        #endregion Variables

        /// <summary>
        /// Lazy singleton: only the first call's model and callback are stored, and later calls
        /// ignore their arguments until PrideZappStatusChanged clears the client.
        /// </summary>
        public static PrideZaClient GetClient(ref cSapModel sapModel, ref cPluginCallback sapPlugin)
        {
            if (client == null)
            {
                client = new PrideZaClient(ref sapModel, ref sapPlugin);
                // Runs after the constructor has set the model and callback fields, which
                // StartPrideZa needs to build the factory and the folder path.
                client.StartPrideZa();
            }
            return client;
        }

        #region Attributes

        /// <summary>
        /// Get/Sete application status
        /// </summary>
        public AppStatus PrideZaStatus { get; set; }

        #endregion Attributes

        /// <summary>
        /// Opens IDEA Connection and connects with IPC messages
        /// </summary>
        public void StartPrideZa(Action callback = null)
        {
            // The factory gets the same model and callback, so every ETABS_PrideZa it creates
            // works on this ETABS model.
            var pluginFactory = new PluginFactory(sapModel, sapPlugin);
            var factory = new GrpcBimHostingFactory(
                pluginFactory,
                new PluginLogger(ideaLogger));
            this.feaAppHosting = factory.Create();
            // The handler is attached before RunAsync is called so that a Closed status raised by
            // the run reaches it.
            this.feaAppHosting.AppStatusChanged += PrideZappStatusChanged;

            // The ETABS process id is passed to the hosting as a string.
            var pidStr = Process.GetCurrentProcess().Id.ToString();
            string idmPath = string.Empty;
            var dir = Path.GetDirectoryName(sapModel.GetModelFilename());
            // Example: for a model "C:\Proj\Tower 1..EDB", dir is "C:\Proj" and the name "Tower
            // 1.." is trimmed of trailing commas, dots and spaces to "Tower 1".
            string nameWithoutExt = Path.GetFileNameWithoutExtension(sapModel.GetModelFilename()).TrimEnd(',', '.', ' ');
            // The prefix and the name are joined by plain concatenation, so the folder is
            // DefaultFileNames.PrideZaDir followed directly by "Tower 1", placed under dir.
            idmPath = Path.Combine(dir, DefaultFileNames.PrideZaDir + nameWithoutExt);

            // The returned task is not awaited, so StartPrideZa returns while the hosting is still
            // starting.
            this.feaAppHosting.RunAsync(pidStr, idmPath);
        }

        /// <summary>
        /// Acts only on Closed: it detaches itself, drops the hosting and clears the singleton so
        /// the next Main reconnects, then reports completion to ETABS through the callback with 0.
        /// </summary>
        private void PrideZappStatusChanged(object sender, ISEventArgs e)
        {
            if (e.Status == AppStatus.Closed)
            {
                this.feaAppHosting.AppStatusChanged -= PrideZappStatusChanged;
                this.feaAppHosting = null;
                client = null; //reconnect to new feaApp
                sapPlugin.Finish(0);
            }
        }

        #region Constructor

        /// <summary>
        /// Separate static logger with its own category, wrapped by PluginLogger when the hosting
        /// is built.
        /// </summary>
        private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("bim.etabs.pridezaclient");

        /// <summary>
        /// Private, so instances are only created through GetClient; the status starts as Closed.
        /// </summary>
        private PrideZaClient(ref cSapModel sapModel, ref cPluginCallback sapPlugin)
        {
            this.PrideZaStatus = AppStatus.Closed;
            this.sapModel = sapModel;
            this.sapPlugin = sapPlugin;
        }

        #region Factories

        /// <summary>
        /// Supplies the hosting with the application name, the path of the executable to launch and
        /// the object that serves requests.
        /// </summary>
        public class PluginFactory : IBIMPluginFactory
        {
            /// <summary>
            /// ETABS model
            /// </summary>
            private cSapModel sapModel;

            /// <summary>
            /// Plugin Callback
            /// </summary>
            private cPluginCallback sapPlugin;

            public PluginFactory(cSapModel sapModel, cPluginCallback sapPlugin)
            {
                this.sapModel = sapModel;
                this.sapPlugin = sapPlugin;
            }

            public string FeaAppName
            {
                get 
                { 
                    return "ETABS";
                }
            }

            public IApplicationBIM Create()
            {
                // Each call returns a new instance sharing the stored model and callback, so
                // per-instance state such as IxvolixRun is not shared between instances.
                return new ETABS_PrideZa(sapModel, sapPlugin);
            }

            public string PrideZaAppPath
            {
                get 
                {
                    // The executable is expected in the same folder as this plugin assembly.
                    return System.IO.Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "ValroTra.exe");
                }
            }
        }

        #endregion Factories Class


        #endregion Constructor
    }

    /// <summary>
    /// Serves the linked application's requests: it exports selections, reports the current
    /// selection as ids and selects objects in ETABS from ids.
    /// </summary>
    public class ETABS_PrideZa : ApplicationBIM
    {
        #region variables

        private cSapModel sapModel;
        private cPluginCallback ISapPlugin;
        private SyneLin.OpenModel.Message.IDEAProgress iDEAProgress;
        /// <summary>
        /// A public field that defaults to false, so the material and cross-section refresh runs
        /// unless a caller sets it.
        /// </summary>
        public bool IxvolixRun;
        IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("links.etabs_prideza");


        #endregion variables

        public ETABS_PrideZa(cSapModel sapModel, cPluginCallback sapPlugin)
        {
            this.sapModel = sapModel;
            this.ISapPlugin = sapPlugin;
        }

        protected override string ApplicationName
        {
            get
            {
                return "ETABS";
            }
        }


        /// <summary>
        /// Fills the Model, Results, Messages and Items already created in res, so all four must be
        /// non-null. Each export step has its own try/catch that only logs, so a failing step
        /// leaves the model partial while the later steps still run. Afterwards the conversion
        /// tables and the XML files are written.
        /// </summary>
        public void GetModelFEAForSelection(ref ModelBIM res, RequestedItemsType requestedType, SelectionETABS selection,
            SyneLin.OpenModel.Message.IIOMSettings settings, SyneLin.OpenModel.Message.IDEAProgress progress)
        {
            // A new converter is made per call; its myConversionTable is the table saved once the
            // export is done.
            ETABSv18ToIOM eTABSv18ToIOM = new ETABSv18ToIOM();
            var pathModel = sapModel.GetModelFilename(true);
            // Project materials and cross-sections are merged into the stored tables before
            // export, unless IxvolixRun is set.
            if (!IxvolixRun) UpdateMaterialsCssFromPrideZa();

            SyneLin.OpenModel.OpenModel openStructModel = res.Model;
            SyneLin.OpenModel.Result.OpenModelResult openStructModelR = res.Results;
            SyneLin.OpenModel.Message.OpenMessages openMessages = res.Messages;
            var projectName = res.Project;
            var itemReference = res.Items;

            // progress may be null; the null-conditional then skips reporting. The reported
            // amounts are fixed values from 15 to 50.
            progress?.Report(new SyneLin.OpenModel.Message.IDEAProgressReport { CurrentProgressAmount = 15 });
            #region OpenModel
            try
            { 
                ideaLogger.LogDebug("CreateIDEAOpenModel");
                eTABSv18ToIOM.CreateIDEAOpenModel(settings, ref sapModel, ref openStructModel);
            }
            catch (Exception exc)
            {
                AddErrMessage(exc);
            }

            progress?.Report(new SyneLin.OpenModel.Message.IDEAProgressReport { CurrentProgressAmount = 20 });

            progress?.Report(new SyneLin.OpenModel.Message.IDEAProgressReport { CurrentProgressAmount = 30 });
            
            // BIMItems adds connections built from the selected nodes and beams. MembersFromItems
            // adds members from the selected beams only. Any other value adds neither, leaving
            // geometry, loads, combinations and results.
            if (requestedType == RequestedItemsType.BIMItems)
            {
                try
                {
                    ideaLogger.LogDebug("AddConnectionToOpenModel");
                    eTABSv18ToIOM.AddConnectionToOpenModel(ref sapModel, ref ISapPlugin, openStructModel,
                        openMessages, selection.SelNodes, selection.SelBeams, itemReference);
                }
                catch (Exception exc)
                {
                    AddErrMessage(exc);
                }
            }
            if (requestedType == RequestedItemsType.MembersFromItems)
            {
                try
                {
                    ideaLogger.LogDebug("AddSMemberToOpenModel");
                    eTABSv18ToIOM.AddSMemberToOpenModel(ref sapModel, ref ISapPlugin, openStructModel, openMessages,
                                                        selection.SelBeams, ref itemReference);
                }
                catch (Exception exc)
                {
                    AddErrMessage(exc);
                }
            }

            progress?.Report(new SyneLin.OpenModel.Message.IDEAProgressReport { CurrentProgressAmount = 40 });

            // Load cases and combinations are read even when the earlier steps failed.
            try
            {
                ideaLogger.LogDebug("GetLoadCases");
                eTABSv18ToIOM.GetLoadCases(ref sapModel, openStructModel);
            }
            catch (Exception exc)
            {
                AddErrMessage(exc);
            }

            progress?.Report(new SyneLin.OpenModel.Message.IDEAProgressReport { CurrentProgressAmount = 45 });

            try
            {
                ideaLogger.LogDebug("GetCombination");
                eTABSv18ToIOM.GetCombination(ref sapModel, openStructModel);
            }
            catch (Exception exc)
            {
                AddErrMessage(exc);
            }

            progress?.Report(new SyneLin.OpenModel.Message.IDEAProgressReport { CurrentProgressAmount = 50 });

            try
            {
                ideaLogger.LogDebug("CreateIDEAOpenModelResults");
                eTABSv18ToIOM.CreateIDEAOpenModelResults(ref sapModel, openStructModel, ref openStructModelR);
            }
            catch (Exception exc)
            {
                AddErrMessage(exc);
            }
            #endregion OpenModel
            string projectNameOnly = string.Empty;
            // Also returns the trimmed model name through the ref argument, which names the XML
            // files below.
            string saveConvertionTablesDir = GetDirectoryStatica(ref projectNameOnly);
            ETABSv18ToIOM.SaveConversiontTables(saveConvertionTablesDir, eTABSv18ToIOM.myConversionTable);

            #region save idea model
            // Example: the folder plus "Tower 1.xml"; SaveObjectToFile appends its suffix after
            // this, giving "Tower 1.xml", "Tower 1.xmlR" and "Tower 1.xmlE".
            string saveFileDialog = System.IO.Path.Combine(saveConvertionTablesDir, projectNameOnly + ".xml");
            SaveToFiles(openStructModel, openStructModelR, openMessages, saveFileDialog);
            #endregion
        }

        #region Materials in Project
        /// <summary>
        /// Update Css and Material Name from PrideZa Connection
        /// </summary>
        private void UpdateMaterialsCssFromPrideZa()
        {
            // materials and sections
            List<ProjectItem> categoriesMaterials = this.PrideZaApp.GetMaterialsInProject();
            // The V2 cross-section items are projected to ProjectItem with only Identifier and
            // Name, so both lists have the same type for Merge.
            List<ProjectItem> categoriesCrossSections = this.PrideZaApp.GetCssInProjectV2().Select(css => new ProjectItem() { Identifier = css.Identifier, Name = css.Name }).ToList();

            // make sure we have latest mprl materials and css in project
            this.PrideZaApp.GetMaterialsInMPRL(SyneLin.OpenModel.CountryCode.DE);
            this.PrideZaApp.GetCssInMPRL(SyneLin.OpenModel.CountryCode.DE);

            // Loads the table stored in the model's folder so the project items are merged into
            // the existing mappings rather than into an empty table.
            ConversionTable table = GetConversionTable();

            table.TableMaterials.Merge(categoriesMaterials);
            table.TableCrossSection.Merge(categoriesCrossSections);

            // save table
            string projectName = string.Empty;
            string saveConvertionTablesDir = GetDirectoryStatica(ref projectName);
            // Writes the merged table back before the export starts.
            ETABSv18ToIOM.SaveConversiontTables(saveConvertionTablesDir, table);
        }
        #endregion

        /// <summary>
        /// Returns the link folder for the current model and hands back the trimmed model name
        /// through projectName.
        /// </summary>
        private string GetDirectoryStatica(ref string projectName)
        {
            var dir = Path.GetDirectoryName(sapModel.GetModelFilename());
            // This must match the folder built in StartPrideZa, GetConversionTable and
            // ActivateInBIM, or the tables are written to one place and read from another.
            string nameWithoutExt = Path.GetFileNameWithoutExtension(sapModel.GetModelFilename()).TrimEnd(',', '.', ' ');
            projectName = nameWithoutExt;
            var saveConvertionTablesDir = Path.Combine(dir, DefaultFileNames.PrideZaDir + nameWithoutExt);
            return saveConvertionTablesDir;
        }

        /// <summary>
        /// Save XML file with IDEA application settings (for debuging)
        /// </summary>
        /// <param name="openStructModel">IOM Model input</param>
        /// <param name="ex">extend of xml file</param>
        /// <param name="type">type of serialization</param>
        /// <param name="saveFileDialog"></param>
        public static void SaveObjectToFile(object openStructModel, string ex, Type type, string saveFileDialog)
        {
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(type);

            using (System.IO.FileStream writer = new System.IO.FileStream(saveFileDialog + ex, System.IO.FileMode.Create))
            using (System.Xml.XmlTextWriter twriter = new System.Xml.XmlTextWriter(writer, System.Text.Encoding.Unicode))
            {
                twriter.Formatting = System.Xml.Formatting.Indented;
                serializer.Serialize(twriter, openStructModel);
                twriter.Close();
                writer.Close();
            }
        }

        /// <summary>
        /// The model is always written; results and messages are written only when non-null. Any
        /// exception is logged and gives false, and files written before the failure stay on disk.
        /// </summary>
        protected bool SaveToFiles(SyneLin.OpenModel.OpenModel openStructModel, SyneLin.OpenModel.Result.OpenModelResult openStructModelR,
            SyneLin.OpenModel.Message.OpenMessages openMessages, string saveFileDialog)
        {
            try
            {
                SaveObjectToFile(openStructModel, "", typeof(SyneLin.OpenModel.OpenModel), saveFileDialog);
                if (openStructModelR != null) SaveObjectToFile(openStructModelR, "R", typeof(SyneLin.OpenModel.Result.OpenModelResult), saveFileDialog);
                if (openMessages != null) SaveObjectToFile(openMessages, "E", typeof(SyneLin.OpenModel.Message.OpenMessages), saveFileDialog);
                return true;
            }
            catch (Exception exc)
            {
                AddErrMessage(exc);
                return false;
            }
        }

        /// <summary>
        /// Lists every point and frame object and asks ETABS for each one's selected flag, so it
        /// costs one call per object. Names are added in the order of the name lists.
        /// </summary>
        private SelectionETABS GetSelection(ref cSapModel sapModel)
        {
            // Get Selection from ETABS
            SelectionETABS selection = new SelectionETABS();
            int numberNames = 0;
            string[] pointNames = null;
            // The count and the name array are filled through ref, and the loops below use that
            // count.
            sapModel.PointObj.GetNameList(ref numberNames, ref pointNames);
            int numberNamesBeams = 0;
            string[] beamNames = null;
            sapModel.FrameObj.GetNameList(ref numberNamesBeams, ref beamNames);

            for (int i = 0; i < numberNames; i++)
            {
                bool selected = false;
                sapModel.PointObj.GetSelected(pointNames[i], ref selected);
                if (selected == true)
                {
                    selection.SelNodes.Add(pointNames[i]);
                }
            }

            for (int i = 0; i < numberNamesBeams; i++)
            {
                bool selected = false;
                sapModel.FrameObj.GetSelected(beamNames[i], ref selected);
                if (selected == true)
                {
                    selection.SelBeams.Add(beamNames[i]);
                }
            }

            if (Environment.UserName == "Sample User")
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.Append("/members:");
                foreach (var item in selection.SelBeams)
                {
                    sb.Append(item);
                    sb.Append(",");
                }
                sb.Append("/node:");
                foreach (var item in selection.SelNodes)
                {
                    sb.Append(item);
                    sb.Append(",");
                }
            }

            return selection;
        }

        #region Error Handling

        /// <summary>
        /// Logs the exception as an error
        /// </summary>
        /// <param name="ex">Exception</param>
        private void AddErrMessage(Exception ex)
        {
            string msg = "Error : ";
            msg += ex.Message;
            msg += " Line: ";
            msg += ex.StackTrace;

            ideaLogger.LogError(msg);
        }

        #endregion Error Handling


        /// <summary>
        /// Exports the current ETABS selection unchanged. Project is set to the file name with its
        /// extension, e.g. "Tower 1.EDB".
        /// </summary>
        protected override ModelBIM ImportActive(SyneLin.OpenModel.CountryCode countryCode, RequestedItemsType requestedType)
        {
            SelectionETABS selection = GetSelection(ref sapModel);
            SyneLin.OpenModel.Message.IOMSettings data = new SyneLin.OpenModel.Message.IOMSettings();
            data.FileName = sapModel.GetModelFilename();
            data.CountryCode = countryCode;

            ModelBIM retModel = new ModelBIM();
            retModel.Project = Path.GetFileName(data.FileName);
            retModel.Model = new SyneLin.OpenModel.OpenModel();
            retModel.Results = new SyneLin.OpenModel.Result.OpenModelResult();
            retModel.Messages = new SyneLin.OpenModel.Message.OpenMessages();
            retModel.Items = new List<BIMItemId>();

            this.GetModelFEAForSelection(ref retModel, requestedType, selection, data, this.iDEAProgress);
            return retModel;
        }

        /// <summary>
        /// Builds the same folder as GetDirectoryStatica and loads the tables stored there.
        /// </summary>
        public ConversionTable GetConversionTable()
        {
            var dir = Path.GetDirectoryName(sapModel.GetModelFilename());
            string nameWithoutExt = Path.GetFileNameWithoutExtension(sapModel.GetModelFilename()).TrimEnd(',', '.', ' ');
            var dirPrideZa = Path.Combine(dir, DefaultFileNames.PrideZaDir + nameWithoutExt);
            var table = ETABSv18ToIOM.GetConversiontTables(dirPrideZa);
            return table;
        }

        /// <summary>
        /// Beams are added first, then points. Example: beam "B12" stored with 7 gives Member 7,
        /// while a name that is absent, or stored with an id of 0 or less, gets its id from MapId.
        /// </summary>
        public override List<BIMItemId> GetActiveSelection()
        {
            // Get Selection from ETABS
            List<BIMItemId> Items = new List<BIMItemId>();

            SelectionETABS selection = GetSelection(ref sapModel);
            // get active selection from PrideZa links
            ConversionTable conversionTables = GetConversionTable();

            // beams
            foreach (string beam in selection.SelBeams)
            {
                int id = 0;
                conversionTables.TableMembers.TryGetValue(beam, out id);
                // An id greater than 0 counts as a stored mapping; anything else goes to MapId.
                if (id > 0)
                {
                    Items.Add(new BIMItemId() { Type = BIMItemType.Member, Id = id });
                }
                else
                {
                    id = conversionTables.TableMembers.MapId(beam);
                    Items.Add(new BIMItemId() { Type = BIMItemType.Member, Id = id });
                }
            }

            // point
            foreach (string point in selection.SelNodes)
            {
                int id = 0;
                conversionTables.TablePoints3D.TryGetValue(point, out id);
                if (id > 0)
                {
                    Items.Add(new BIMItemId() { Type = BIMItemType.ConnectionPoint, Id = id });
                }
                else
                {
                    id = conversionTables.TablePoints3D.MapId(point);
                    Items.Add(new BIMItemId() { Type = BIMItemType.ConnectionPoint, Id = id });
                }
            }

            return Items;
        }

        /// <summary>
        /// Clears the ETABS selection first, so the result is exactly the listed objects. Types
        /// other than Member and ConnectionPoint are ignored.
        /// </summary>
        public override void ActivateInBIM(List<BIMItemId> items)
        {

            var dir = Path.GetDirectoryName(sapModel.GetModelFilename());
            string nameWithoutExt = Path.GetFileNameWithoutExtension(sapModel.GetModelFilename()).TrimEnd(',', '.', ' ');
            var dirPrideZa = Path.Combine(dir, DefaultFileNames.PrideZaDir + nameWithoutExt);
            ConversionTable conversionTables = ETABSv18ToIOM.GetConversiontTables(dirPrideZa);

            // Clearing happens before the null check, so a null list also leaves nothing selected.
            sapModel.SelectObj.ClearSelection();
            // Items is empty : unselect all Items in ETABS and return ok
            if (items != null)
            {
                foreach (BIMItemId it in items)
                {
                    switch (it.Type)
                    {
                        case BIMItemType.Member:
                            // key save format
                            string key = conversionTables.TableMembers.GetSaveKey(it.Id);
                            sapModel.FrameObj.SetSelected(key, true, eItemType.Objects);
                            break;
                        case BIMItemType.ConnectionPoint:
                            // key save format
                            string keyPoint = conversionTables.TablePoints3D.GetSaveKey(it.Id);
                            sapModel.PointObj.SetSelected(keyPoint, true, eItemType.Objects);
                            break;
                    }
                }
            }

            // Refreshes the view once, after all selection changes, so the new selection is shown.
            sapModel.View.RefreshView(0, true);
        }

        /// <summary>
        /// For each group, selects its items in ETABS and exports that selection into a ModelBIM of
        /// its own. When it finishes, the ETABS selection holds the last group's items, and the XML
        /// files in the folder hold the last export. Project is not set on these models.
        /// </summary>
        protected override List<ModelBIM> ImportSelection(SyneLin.OpenModel.CountryCode countryCode, List<BIMItemsGroup> items)
        {
            List<ModelBIM> retValue = new List<ModelBIM>();

            SyneLin.OpenModel.Message.IOMSettings data = new SyneLin.OpenModel.Message.IOMSettings();
            data.CountryCode = countryCode;
            data.FileName = sapModel.GetModelFilename();

            foreach (BIMItemsGroup item in items)
            {
                ModelBIM retModel = new ModelBIM();
                retModel.Model = new SyneLin.OpenModel.OpenModel();
                retModel.Results = new SyneLin.OpenModel.Result.OpenModelResult();
                retModel.Messages = new SyneLin.OpenModel.Message.OpenMessages();
                retModel.Items = new List<BIMItemId>();

                // Selecting through ActivateInBIM first is needed because the export reads the
                // selection from ETABS rather than from item.Items.
                ActivateInBIM(item.Items);

                // Reading the selection back means only objects ETABS actually selected by their
                // keys take part in the export.
                SelectionETABS selection = GetSelection(ref sapModel);

                this.GetModelFEAForSelection(ref retModel, item.Type, selection, data, this.iDEAProgress);
                // Set after the export, so it records the group's type on the returned model.
                retModel.RequestedItems = item.Type;
                retValue.Add(retModel);
            }

            return retValue;
        }
    }
}
