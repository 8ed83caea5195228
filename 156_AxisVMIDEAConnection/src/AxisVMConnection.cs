/*
 * Implements the AxisVM side of a BIM plugin: it reads what is selected in AxisVM, or selects
 * given items there, and turns the selection into ModelBIM objects for the host. Both import paths
 * open an IdeaExport on the AxisVM application pointer, load a conversion table from a per-project
 * directory and create the service input parameters. GetModelFEAForSelection then copies the
 * selected node and member ids into each model's Items, after which the parameters are closed and
 * the entity repository is finalized and saved. The selection travels between methods in the
 * my_selectedMb and my_selectedNd fields, so they must be filled before GetModelFEAForSelection
 * runs. Conversion tables are stored as XML in the directory GetPrideZaDir computes, and a refresh
 * step merges project materials and cross-sections fetched from a PrideZa client into that file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using AxisSupport;
using CI.BasicTypes;
using CI.Common;
using CI.Geometry3D;
using SyneLin.ConnectionHelper;
using SyneLin.IdeaProject;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Result;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Message;
using PrideZa;
using PrideZa.Diagnostics;
using PrideZa.Plugin;
using System.ServiceModel;
using PrideZa.Diagnostics.PluginAdapter;

namespace AxisVM_IDEA_Connection
{
	/// <summary>
	/// Each instance is bound to one AxisVM application pointer and one project path given at
	/// construction; the import and activation overrides each open their own IdeaExport on that
	/// pointer inside a using block.
	/// </summary>
	public class AxisVMConnection : ApplicationBIM
	{
        /// <summary>
        /// PrideZa progress.
        /// </summary>
        private IDEAProgress iDEAProgress;

        /// <summary>
        /// IIdeaLoger.
        /// </summary>
        private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("bim.axis.idea_connection");

        #region private members
        /// <summary>
        /// Extension passed to GetActSelection; GetSelection resets it on every call.
        /// </summary>
        private string extension = string.Empty;
        /// <summary>
        /// Member ids of the current selection. GetSelection and ImportSelection write it and
        /// GetModelFEAForSelection reads it, so it holds whatever the last writer stored.
        /// </summary>
        private IList<int> my_selectedMb;
		/// <summary>
		/// When true, the PrideZa material and cross-section refresh is skipped both in
		/// ImportActive and in GetModelFEAForSelection.
		/// </summary>
		public bool IxvolixRun = false;
        /// <summary>
        /// Selected nodes, shared the same way as my_selectedMb; GetModelFEAForSelection looks each
        /// one up by its id member.
        /// </summary>
        private IList<AxisVMPoint3D> my_selectedNd;
        /// <summary>
        /// AxisVM application pointer handed unchanged to every IdeaExport this class creates.
        /// </summary>
        private IntPtr iAxAppPtr;
        /// <summary>
        /// Full project path; GetPrideZaDir derives the conversion table directory from it.
        /// </summary>
        private readonly string projectNameInp;
        #endregion
        #region constructor
        public AxisVMConnection(IntPtr iAxAppPtr, string projectNameInp)
        {
            this.iAxAppPtr = iAxAppPtr;
            this.projectNameInp = projectNameInp;
        }
        #endregion

        #region public properties
        public string ExportItemStratery { get; set; }
        #endregion
        #region protected properties

        protected override string ApplicationName => "Axis VM";

        #endregion

        #region private methods
        /// <summary>
        /// Reads the current AxisVM selection into the shared fields. Both lists are replaced with
        /// fresh ones and passed by ref, so whatever GetActSelection returns through them becomes
        /// the selection later handed to ideaExport. Returns null when GetActSelection reports
        /// failure.
        /// </summary>
        private SelectionAXIS GetSelection(IdeaExport ideaExport, RequestedItemsType requestedType)
        {
            ideaLogger.LogDebug($"Getting Axis selection: requested type {requestedType}.");

            SelectionAXIS selectionAXIS = new SelectionAXIS();

            my_selectedMb = new List<int>();
            my_selectedNd = new List<AxisVMPoint3D>();
            string errorMsg = string.Empty;

            // Example: ConnectionOnly keeps "ideacon", SubstructureOnly switches to "ideasmem",
            // and any other requested type also keeps "ideacon".
            extension = "ideacon";

            if (requestedType == RequestedItemsType.SubstructureOnly)
            {
                extension = "ideasmem";
            }
            ideaLogger.LogTrace($"Extension set to {extension}.");

            ideaLogger.LogDebug("Getting active selection.");
            if (!ideaExport.GetActSelection(ref my_selectedMb, ref my_selectedNd, extension, ref errorMsg))
            {
                ideaLogger.LogDebug("Getting active selection failed, returning null.");
                return null;
            }
            
            ideaLogger.LogDebug($"Getting active selection succeeded, returning {selectionAXIS.SelNodes.Count} node(s), {selectionAXIS.SelBeams.Count} beam(s).");

            return selectionAXIS;
        }
        #endregion
        #region protected methods

        /// <summary>
        /// Imports whatever is currently selected in AxisVM. The model containers start empty and
        /// are filled only through GetModelFEAForSelection.
        /// </summary>
        protected override ModelBIM ImportActive(CountryCode countryCode, RequestedItemsType requestedType)
        {
            ideaLogger.LogDebug($"Importing active: county code {countryCode}, requested type {requestedType}.");

            ModelBIM bimModel = new ModelBIM();
#pragma warning disable CS0618 // Type or member is obsolete
            bimModel.Model = new OpenModel();
#pragma warning restore CS0618 // Type or member is obsolete
            bimModel.Results = new OpenModelResult();
            bimModel.Messages = new OpenMessages();
            bimModel.Items = new List<BIMItemId>();

            PrideZa.Diagnostics.Tools.AttachDebugger("IDEA_AXIS_IMPORT");

            try
            {
                ideaLogger.LogDebug("Creating IdeaExport instance.");
                using (IdeaExport ideaExport = new IdeaExport(iAxAppPtr))
                {
                    ideaLogger.LogTrace("Getting selection.");
                    // Must run before the SelectedMembers and SelectedNodes assignments below,
                    // because it replaces the lists they copy; the selection reaches ideaExport
                    // through the shared fields.
                    GetSelection(ideaExport, requestedType);

                    ideaExport.CloseModels = false;
                    ideaExport.VisibleMode = false;
                    // import active member / node
                    ideaExport.SelectedMembers = my_selectedMb;
                    ideaExport.SelectedNodes = my_selectedNd;
                    // connection import
                    // Refresh materials and cross-sections before loading, so the table saved
                    // below already holds the merged entries.
                    if (IxvolixRun == false)
                    {
                        UpdateMaterialsCssFromPrideZa();
                    }
                    // This instance is given to ideaExport and is the one written back in the
                    // finally block.
                    ConversionTable conversionTable = this.GetConversionTable();
                    ideaExport.ConversionTableData = conversionTable;
                    try
                    {
                        ideaLogger.LogTrace("Creating service input param.");
                        // Opens the service input parameters. GetModelFEAForSelection updates them
                        // and CloseServiceInputParamCCM closes them, so this call must come first.
                        ideaExport.CreateServiceInputParamCCM();
                        // There is no default branch: for any other type, both flags keep the
                        // values ideaExport already had.
                        switch (requestedType)
                        {
                            case RequestedItemsType.ConnectionOnly:
                                ideaLogger.LogDebug("Connections import is requested.");
                                ideaExport.PrideZaBIMConnection = true;
                                ideaExport.PrideZaBIMsMember = false;
                                break;
                            case RequestedItemsType.SubstructureOnly:
                                ideaLogger.LogDebug("Substructure import is requested.");
                                ideaExport.PrideZaBIMConnection = false;
                                ideaExport.PrideZaBIMsMember = true;
                                break;
                        }

                        // GetModelFEAForSelection also reruns the PrideZa refresh unless
                        // IxvolixRun is set, and that refresh rewrites the conversion file after
                        // conversionTable was loaded.
                        ideaLogger.LogDebug("Getting FEA model for selection.");

                        // importing the model as ideaCon/ideaSmem file
                        string tmpProjectName = GetModelFEAForSelection(ideaExport, ref bimModel, requestedType, this.iDEAProgress);

                        ideaLogger.LogDebug($"FEA model for selection imported into directory '{tmpProjectName}'.");

                        ideaLogger.LogTrace("Closing service input param.");
                        // Reached only when the import succeeds; on an exception the parameters
                        // are not closed here, but the finally block still runs.
                        ideaExport.CloseServiceInputParamCCM();
                    }
                    finally
                    {
                        // Runs even when the import throws, once the inner try is entered. It
                        // overwrites the conversion file with the in-memory conversionTable,
                        // replacing anything the refresh wrote during the import.
                        var prideZaDir = GetPrideZaDir();

                        ideaLogger.LogDebug($"Saving convertion table to PrideZa directory '{prideZaDir}'.");

                        // Actualize conversion dictionary.
                        SaveConversiontTables(prideZaDir, conversionTable);

                        ideaLogger.LogDebug("Saving entity repository.");
                        var entityRepo = ideaExport.GetLibEntityRepository();
                        // EndImport comes before the project is closed, and Save before Dispose;
                        // ImportSelection ends with the same sequence.
                        entityRepo.EndImport(true);     // finalize example

                        // Close open project
                        IdeaProjectTools.CloseOpenedProject(ideaExport.GetServiceInputParamCCM(), false);

                        // Save repo with covnersion table.
                        entityRepo.Save();
                        entityRepo.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the failure and rethrows it, so callers still see the exception and receive
                // no model.
                ideaLogger.LogError($"Idea export failed with error:", ex);
                throw ex;
            }

            // Set only when the export completed without throwing.
            bimModel.RequestedItems = requestedType;

            return bimModel;
        }

        /// <summary>
        /// Imports each group of items into its own ModelBIM, in input order. All groups share one
        /// IdeaExport, one conversion table and one service input session. An empty list yields an
        /// empty result, but the session is still opened and the repository is still finalized and
        /// saved. Unlike ImportActive, this method does not write the conversion table back.
        /// </summary>
        protected override List<ModelBIM> ImportSelection(CountryCode countryCode, List<BIMItemsGroup> items)
        {
            List<ModelBIM> model = new List<ModelBIM>();
            using (IdeaExport ideaExport = new IdeaExport(iAxAppPtr))
            {
                ideaExport.CloseModels = false;
                ideaExport.VisibleMode = false;
                // Starts with no selected nodes; each group below replaces both selection lists.
                ideaExport.SelectedNodes = new List<AxisVMPoint3D>();

                // Create end communication with serviceinputparameters.
                ideaExport.CreateServiceInputParamCCM();

                ConversionTable conversionTable = this.GetConversionTable();
                ideaExport.ConversionTableData = conversionTable;
                // Both flags start false. A group whose type matches neither case keeps the flags
                // left by the previous group, or these values if it is the first group.
                ideaExport.PrideZaBIMConnection = false;
                ideaExport.PrideZaBIMsMember = false;
                foreach (BIMItemsGroup sameTypeItems in items)
                {
                    ModelBIM bimModel = new ModelBIM();
#pragma warning disable CS0618 // Type or member is obsolete
                    bimModel.Model = new OpenModel();
#pragma warning restore CS0618 // Type or member is obsolete
                    bimModel.Results = new OpenModelResult();
                    bimModel.Messages = new OpenMessages();
                    bimModel.Items = new List<BIMItemId>();
                    switch (sameTypeItems.Type)
                    {
                        case RequestedItemsType.ConnectionOnly:
                            ideaExport.PrideZaBIMConnection = true;
                            ideaExport.PrideZaBIMsMember = false;
                            break;
                        case RequestedItemsType.SubstructureOnly:
                            ideaExport.PrideZaBIMsMember = true;
                            ideaExport.PrideZaBIMConnection = false;
                            break;
                        default:
                            break;
                    }

                    // Makes the group's items the active AxisVM selection before the export and
                    // before the substructure read-back below.
                    ActivateInBIMAll(ideaExport, sameTypeItems.Items);

                    // The shared fields are rebuilt from the group's items: nodes become
                    // AxisVMPoint3D entries carrying only IdNode, members become ids, and other
                    // item types are dropped. Example: Node 4, Member 9, Node 7 gives nodes [4, 7]
                    // and members [9].
                    this.my_selectedMb = new List<int>();
                    this.my_selectedNd = new List<AxisVMPoint3D>();
                    foreach (BIMItemId item in sameTypeItems.Items)
                    {
                        if (item.Type == BIMItemType.Node)
                        {
                            AxisVMPoint3D axisVMPoint3D = new AxisVMPoint3D();
                            axisVMPoint3D.IdNode = item.Id;
                            my_selectedNd.Add(axisVMPoint3D);
                        }

                        if (item.Type == BIMItemType.Member)
                            this.my_selectedMb.Add(item.Id);
                    }

                    ideaExport.SelectedNodes = my_selectedNd;
                    ideaExport.SelectedMembers = my_selectedMb;
                    // importing the model as ideaCon/ideaSmem file
                    GetModelFEAForSelection(ideaExport, ref bimModel, sameTypeItems.Type, this.iDEAProgress);

                    // ideaSmem -> collect id of nodes
                    if (sameTypeItems.Type == RequestedItemsType.SubstructureOnly)
                    {
                        // For substructures, the active selection is read back with the "ideasmem"
                        // extension, and each returned node id not already present as a Node item
                        // is appended. Example: if Items already holds Node 4 and the read-back
                        // returns nodes 4 and 11, only Node 11 is added.
                        IList<int> selectedMembers = new List<int>();
                        IList<AxisVMPoint3D> selectedNodes = new List<AxisVMPoint3D>();
                        string errorMsg = string.Empty;
                        ideaExport.GetActSelection(ref selectedMembers, ref selectedNodes, "ideasmem", ref errorMsg);
                        foreach (AxisVMPoint3D nd in selectedNodes)
                        {
                            if (bimModel.Items.FirstOrDefault(c => c.Id == nd.id && c.Type == BIMItemType.Node) == null)
                            {
                                bimModel.Items.Add(new BIMItemId() { Id = nd.id, Type = BIMItemType.Node });
                            }
                        }
                    }

                    bimModel.RequestedItems = sameTypeItems.Type;
                    model.Add(bimModel);
                }

                // Close end communication
                ideaExport.CloseServiceInputParamCCM();
                // Finalization happens once for all groups, after the service session is closed.
                var entityRepo = ideaExport.GetLibEntityRepository();
                entityRepo.EndImport(true);     // finalize example

                // Close open project
                IdeaProjectTools.CloseOpenedProject(ideaExport.GetServiceInputParamCCM(), false);

                // Save repo with entity library.
                entityRepo.Save();
                entityRepo.Dispose();
            }
            return model;
        }

        #endregion

        #region public methods
        /// <summary>
        /// Sets the AxisVM selection to exactly the given members and nodes on an existing
        /// IdeaExport. A null list or items of other types contribute nothing, so a null list still
        /// calls SetActSelection with two empty lists. Duplicate ids are passed through unchanged.
        /// </summary>
        public void ActivateInBIMAll(IdeaExport ideaExport, List<BIMItemId> items)
        {
            IList<int> nodes = new List<int>();
            IList<int> members = new List<int>();
            if (items != null)
                foreach (BIMItemId item in items)
                {
                    switch (item.Type)
                    {
                        case BIMItemType.Member:
                            members.Add(item.Id);
                            break;
                        case BIMItemType.Node:
                            nodes.Add(item.Id);
                            break;
                        default:
                            break;
                    }
                }
   
            ideaExport.SetActSelection(members, nodes);
        }
        /// <summary>
        /// Reads the table from this project's PrideZa directory.
        /// </summary>
        public ConversionTable GetConversionTable()
        {
            return GetConversiontTables(GetPrideZaDir());
        }

        /// <summary>
        /// Gets conversion tables from resource folder
        /// </summary>
        /// <param name="sourceProjectPathInp">Source directory containing conversion tables</param>
        /// <returns>std conversion tables</returns>
        public static ConversionTable GetConversiontTables(string sourceProjectPathInp)
        {
            ConversionTable conversionTable;
            var path = Path.Combine(sourceProjectPathInp, "AxisVM_ConversionTable.xml");
            // When the XML file is missing, a new table is initialized in memory only; nothing is
            // written until SaveConversiontTables is called.
            if (File.Exists(path))
            {
                XmlSerializer xmlSerializerr = new XmlSerializer(typeof(ConversionTable));
                // A malformed file makes Deserialize throw InvalidOperationException, which is not
                // caught here.
                using (FileStream fileStreamm = new FileStream(path, FileMode.Open))
                using (XmlReader rd = XmlReader.Create(fileStreamm))
                {
                    conversionTable = xmlSerializerr.Deserialize(rd) as ConversionTable;
                    fileStreamm.Close();
                }
            }
            else
            {
                conversionTable = new ConversionTable();
                conversionTable.Init();
            }
            return conversionTable;
        }

        /// <summary>
        /// Saves conversion tables to resources folder.
        /// </summary>
        /// <param name="sourceProjectPathInp">Source directory containing conversion tables</param>
        /// <param name="conversionTable">Conversion table data</param>
        public static void SaveConversiontTables(string sourceProjectPathInp, ConversionTable conversionTable)
        {
            // FileMode.Create truncates an existing file or creates a new one; the target
            // directory must already exist, or FileStream throws.
            var file = Path.Combine(sourceProjectPathInp, "AxisVM_ConversionTable.xml");
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(ConversionTable));
            FileStream fileStream = new FileStream(file, FileMode.Create);
            // Encoding.Unicode writes UTF-16 with indented elements; closing the XmlTextWriter
            // also closes fileStream.
            var xmlWriter = new XmlTextWriter(fileStream, System.Text.Encoding.Unicode)
            {
                Formatting = Formatting.Indented
            };
            xmlSerializer.Serialize(xmlWriter, conversionTable);
            xmlWriter.Close();
        }
        #endregion
        #region private methods

        /// <summary>
        /// Connects to PrideZa through a client keyed by this plugin's Id, merges the project's
        /// materials and cross-sections into the stored conversion table, and writes the table
        /// straight back. Cross-sections are reduced to Identifier and Name before merging. The
        /// client is closed only after a successful save; the finally block disposes it in every
        /// case, and any exception still propagates.
        /// </summary>
        private void UpdateMaterialsCssFromPrideZa()
        {
            var clientChannelFactory = new PrideZaAppClient(this.Id.ToString());
            try
            {
                clientChannelFactory .Open();
                var materialsProjectPrideZa = clientChannelFactory.GetMaterialsInProject();
                var cssProjectPrideZa = clientChannelFactory.GetCssInProjectV2().Select(css=> new ProjectItem() { Identifier = css.Identifier, Name = css.Name }).ToList();
                var materialsMPRLPrideZa = clientChannelFactory .GetMaterialsInMPRL(CountryCode.ECEN);
                var cssMPRLPrideZa = clientChannelFactory.GetCssInMPRL(CountryCode.ECEN);

                // PrideZa Catalogue materials and css load
                var conversionTable = this.GetConversionTable();

                // Update PrideZa Mat and Css dictionary.
                conversionTable.TableMaterials.Merge(materialsProjectPrideZa);
                conversionTable.TableCrossSection.Merge(cssProjectPrideZa);

                SaveConversiontTables(GetPrideZaDir(), conversionTable);
                clientChannelFactory .Close();
            }
            finally
            {
                if (clientChannelFactory != null)
                {
                    clientChannelFactory.Dispose();
                }
            }
        }
        /// <summary>
        /// Adds the selected nodes and members to res.Items and reports progress at 10, 60 and 70.
        /// Skipped when IxvolixRun is true: the material and cross-section refresh.
        /// </summary>
        private string GetModelFEAForSelection(IdeaExport ideaExport, ref ModelBIM res, RequestedItemsType requestedType, IDEAProgress progress)
        {
            // This refresh runs before any progress is reported, so a slow PrideZa call delays the
            // first report.
            if (IxvolixRun == false)
            {
                UpdateMaterialsCssFromPrideZa();
            }

            // approx 10 % of progress control
            progress?.Report(new IDEAProgressReport() { CurrentProgressAmount = 10 });

            string TmpProjectName = string.Empty;

            // Both callers create the service input parameters before this call.
            ideaExport.UpdateServiceInputParamCCM(); // input point load
            
            // Items are appended without deduplication, nodes first and then members. Example:
            // nodes 3 and 5 with member 12 yield Node 3, Node 5, Member 12. Only each node's id
            // reaches res.Items.
            if (my_selectedNd != null)
            {
                foreach (AxisVMPoint3D nd in my_selectedNd)
                {
                    // Each node is looked up by id in AxisVM, one call per node.
                    IPoint3D vector3 = ideaExport.GetAxisNodeByID(nd.id);
                    AxisVMPoint3D point = new AxisVMPoint3D();
                    point.IdNode = nd.id;
                    point.X = vector3.X;
                    point.Y = vector3.Y;
                    point.Z = vector3.Z;
                    res.Items.Add(new BIMItemId() { Id = point.IdNode, Type = BIMItemType.Node });
                }
            }
            if (my_selectedMb != null)
            {
                foreach (int mb in my_selectedMb)
                {
                    res.Items.Add(new BIMItemId() { Id = mb, Type = BIMItemType.Member });
                }
            }

            // approx 60 % of progress control
            progress?.Report(new IDEAProgressReport() { CurrentProgressAmount = 60 });

            // approx 70 % of progress control
            progress?.Report(new IDEAProgressReport() { CurrentProgressAmount = 70 });

            return TmpProjectName;
        }

        /// <summary>
        /// Uses the same grouping as ActivateInBIMAll, but opens and disposes its own IdeaExport.
        /// </summary>
        public override void ActivateInBIM(List<BIMItemId> items)
        {
            IList<int> nodes = new List<int>();
            IList<int> members = new List<int>();
            using (IdeaExport ideaExport = new IdeaExport(iAxAppPtr))
            {
            if (items != null)
                foreach (BIMItemId item in items)
                {
                    switch (item.Type)
                    {
                        case BIMItemType.Member:
                            members.Add(item.Id);
                            break;
                        case BIMItemType.Node:
                            nodes.Add(item.Id);
                            break;
                        default:
                            break;
                    }
                }

            ideaExport.SetActSelection(members, nodes);
            }
        }

        /// <summary>
        /// Trailing commas, dots and spaces are trimmed from the project name, which is then
        /// appended directly to DefaultFileNames.PrideZaDir. Example: "Bridge. .axs" gives
        /// "Bridge". This must match the directory computed in PrideZaClient.StartPrideZa.
        /// </summary>
        private string GetPrideZaDir()
        {
            // Example: "C:\Work\Hall 2,.axs" gives directory "C:\Work" and name "Hall 2". A path
            // with no directory part gives a relative result, and a null path makes Path.Combine
            // throw.
            string dir = Path.GetDirectoryName(this.projectNameInp);
            char[] charsToTrim = { ',', '.', ' ' };
            string fileName = Path.GetFileNameWithoutExtension(this.projectNameInp).TrimEnd(charsToTrim);
            string result = Path.Combine(dir, Path.Combine(DefaultFileNames.PrideZaDir + fileName));
            return result;
        }

        #endregion
    }
}
