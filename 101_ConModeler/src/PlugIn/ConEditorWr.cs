using ConModeler.ConnectionPlugIn;
using ConModeler.Data;
using SyneLin.Common;
using SyneLin.WsLib;
using SyneLin.WsLib.PlugIn;
using SyneLin.WsLibCssClient;
using SyneLin.WsLibCssService;
using System.Collections.Generic;
using System.Linq;
using Unity;

namespace ConModeler.PlugIn
{
    /// <summary>
    /// The connection project's data wrapper: the project data, code setup and report setup (each
    /// under key 1), and the project's materials, cross-sections, bolt assemblies and connections,
    /// each collection registered under its DataType name. A connection is handed to the connection
    /// plug-in with the project's shared items and its result is written back here.
    /// </summary>
    public class ConEditorWr : WrController<ConDataContract>, IConEditorWr
    {
        DiWrapperDictionary<ProjectData, ProjectDataWr> myProjectData;
        DiWrapperDictionary<WsLibData, WsLibDataWr<WsLibData>> myCodeSetup;
        DiWrapperDictionary<ReportSetupData, ReportSetupWr> myReportSetup;
        DiWrapperDictionary<MaterialData, MaterialDiWrapper> myMaterial;
        DiWrapperDictionary<CrossSectionData, CssDiWrapper> myCrossSection;
        DiWrapperDictionary<BoltAssemblyData, BoltAssemblyDataWr> myBoltAssembly;
        DiWrapperDictionary<ConnData, ConnDataWr> myConnection;

        public ConEditorWr(IUrService ur)
            : base(ur)
        {
            myProjectData = new DiWrapperDictionary<ProjectData, ProjectDataWr>(Container, null, DataType.ProjectData.ToString(), true);
            RegUndoContainer(myProjectData);
            myCodeSetup = new DiWrapperDictionary<WsLibData, WsLibDataWr<WsLibData>>(Container, null, DataType.CodeSetup.ToString(), true);
            RegUndoContainer(myCodeSetup);
            myReportSetup = new DiWrapperDictionary<ReportSetupData, ReportSetupWr>(Container, null, DataType.ReportSetup.ToString(), true);
            RegUndoContainer(myReportSetup);
            myMaterial = new DiWrapperDictionary<MaterialData, MaterialDiWrapper>(Container, null, DataType.Material.ToString(), true);
            RegUndoContainer(myMaterial);
            myCrossSection = new DiWrapperDictionary<CrossSectionData, CssDiWrapper>(Container, null, DataType.CrossSection.ToString(), true);
            RegUndoContainer(myCrossSection);
            myBoltAssembly = new DiWrapperDictionary<BoltAssemblyData, BoltAssemblyDataWr>(Container, null, DataType.BoltAssembly.ToString(), true);
            RegUndoContainer(myBoltAssembly);
            myConnection = new DiWrapperDictionary<ConnData, ConnDataWr>(Container, null, DataType.Connection.ToString(), true);
            RegUndoContainer(myConnection);

            Container.RegisterInstance<IConEditorWr>(this);
        }

        /// <summary>The collection registered under the DataType name, or null.</summary>
        public IDiWrapperCollection this[string id] => GetChild(id);

        public ProjectDataWr ProjectData => myProjectData[1];

        public WsLibDataWr<WsLibData> CodeSetup => myCodeSetup[1];

        public ReportSetupWr ReportSetup => myReportSetup[1];

        public DiWrapperDictionary<MaterialData, MaterialDiWrapper> Materials => myMaterial;

        public DiWrapperDictionary<CrossSectionData, CssDiWrapper> CrossSections => myCrossSection;

        public DiWrapperDictionary<BoltAssemblyData, BoltAssemblyDataWr> BoltAssemblies => myBoltAssembly;

        public DiWrapperDictionary<ConnData, ConnDataWr> Connections => myConnection;

        public override void InitializeData(ConDataContract dataInput)
        {
            base.InitializeData(dataInput);
            myProjectData.Initialize(new Dictionary<int, ProjectData> { { 1, dataInput.ProjectData } });
            myCodeSetup.Initialize(new Dictionary<int, WsLibData> { { 1, dataInput.CodeSetup } });
            myReportSetup.Initialize(new Dictionary<int, ReportSetupData> { { 1, dataInput.ReportSetup } });
            myMaterial.Initialize(dataInput.Material);
            myCrossSection.Initialize(dataInput.CrossSection);
            myBoltAssembly.Initialize(dataInput.BoltAssembly);
            myConnection.Initialize(dataInput.Connections);
        }

        /// <summary>Drops every wrapper when the editor closes; the data contract stays as it is.</summary>
        public void CleanData()
        {
            myConnection.Clean();
            myBoltAssembly.Clean();
            myCrossSection.Clean();
            myMaterial.Clean();
            myReportSetup.Clean();
            myCodeSetup.Clean();
            myProjectData.Clean();
        }

        #region Materials

        public int AddMaterial(MaterialData material)
        {
            MaterialDiWrapper wr = new MaterialDiWrapper(null);
            wr.Initialize(material, 0, null, false);
            return myMaterial.AddItem(wr);
        }

        public int CopyMaterial(MaterialDiWrapper source)
        {
            return myMaterial.CopyItem(source);
        }

        public void DeleteMaterial(int id)
        {
            MaterialDiWrapper wr = myMaterial.GetAt(id);
            if (wr != null)
                myMaterial.DeleteItem(wr);
        }

        /// <summary>
        /// A material is used when a connection's beams or operations, a cross-section or a bolt
        /// assembly refers to its id.
        /// </summary>
        public bool IsUsedThisMaterial(int id)
        {
            return UsedMaterialIds().Contains(id);
        }

        /// <summary>The ids of the materials that nothing refers to (an empty list when all are used).</summary>
        public List<int> UnusedMaterials()
        {
            HashSet<int> used = UsedMaterialIds();
            return myMaterial.List.Select(m => m.Id).Where(id => !used.Contains(id)).ToList();
        }

        public void DeleteUnusedMaterials()
        {
            foreach (int id in UnusedMaterials())
                DeleteMaterial(id);
        }

        public bool ContainsSteelMaterial()
        {
            return myMaterial.List.Any(m => m.MaterialType == MaterialType.fyfuSteel);
        }

        /// <summary>
        /// The project's first material of the type, for the dialogs that give a new cross-section
        /// its material; null when the project has none.
        /// </summary>
        public MaterialMprlData GetActualMaterial(MaterialType type)
        {
            return myMaterial.List.FirstOrDefault(m => m.MaterialType == type)?.IdMprl;
        }

        private HashSet<int> UsedMaterialIds()
        {
            HashSet<int> used = new HashSet<int>();
            foreach (LibItemData data in ConnectionItemsData().Concat(myCrossSection.List.Select(c => c.GetReal().ReadData())))
            {
                foreach (MatOpCmdProp mat in ReadProps<MatOpCmdProp>(data))
                    used.Add(mat.MatId);
            }
            foreach (BoltAssemblyDataWr ba in myBoltAssembly.List)
            {
                LibItemData data = ba.LibData;
                if (data == null)
                    continue;
                foreach (KeyValuePair<int, DataRec> pair in data.Data)
                {
                    if (pair.Value.TypeValue == TypeValue.Object && pair.Value.Type == nameof(MaterialMprlData))
                        used.Add(data.ReadObject<MaterialMprlData>(pair.Key).Id);
                }
            }
            return used;
        }

        #endregion

        #region Cross-sections

        public int AddCrossSection(CrossSectionData css)
        {
            CssDiWrapper wr = new CssDiWrapper(null);
            wr.Initialize(css, 0, null, false);
            return myCrossSection.AddItem(wr);
        }

        public int CopyCrossSection(CssDiWrapper source)
        {
            return AddCrossSection(source.CloneValue());
        }

        public bool IsUsedCss(int idCss)
        {
            return ConnectionItemsData().SelectMany(ReadProps<CssOpCmdProp>).Any(p => p.CssId == idCss);
        }

        internal void BeforeDeleteCss(int idCss)
        {
        }

        #endregion

        #region Bolt assemblies

        public int AddBoltAssembly(BoltAssemblyDataWr wr)
        {
            return myBoltAssembly.AddItem(wr);
        }

        public int CopyBoltAssembly(BoltAssemblyDataWr source)
        {
            return myBoltAssembly.CopyItem(source);
        }

        public bool IsUsedBoltAssembly(int id)
        {
            return UsedBoltAssemblyIds().Contains(id);
        }

        public void DeleteBoltAssembly(int id)
        {
            BoltAssemblyDataWr wr = myBoltAssembly.GetAt(id);
            if (wr != null)
                myBoltAssembly.DeleteItem(wr);
        }

        /// <summary>The ids of the bolt assemblies that no connection uses; null when every one is used.</summary>
        public List<int> UnusedBoltAssembly()
        {
            HashSet<int> used = UsedBoltAssemblyIds();
            List<int> unused = myBoltAssembly.List.Select(b => b.Id).Where(id => !used.Contains(id)).ToList();
            return unused.Count == 0 ? null : unused;
        }

        public void CleanBoltAssembly()
        {
            List<int> unused = UnusedBoltAssembly();
            if (unused == null)
                return;
            foreach (int id in unused)
                DeleteBoltAssembly(id);
        }

        /// <summary>The assembly keeps its id and takes the catalogue fastener and data of dt.</summary>
        public void ChangeBoltAssembly(BoltAssemblyDataWr wr, BoltAssemblyData dt)
        {
            if (wr == null || dt == null)
                return;
            wr.MprlId = dt.MprlId;
            wr.LibData = dt.LibData;
            myBoltAssembly.CanUpdate(wr.Id);
        }

        private HashSet<int> UsedBoltAssemblyIds()
        {
            return new HashSet<int>(ConnectionItemsData().SelectMany(ReadProps<BoltAssemblyOpCmdProp>).Select(p => p.Id));
        }

        #endregion

        #region Connections

        public int AddConnection(ConnData pattern)
        {
            ConnDataWr wr = new ConnDataWr(null);
            wr.Initialize(pattern ?? ConnData.Default, 0, null, false);
            return myConnection.AddItem(wr);
        }

        /// <summary>
        /// The connection as the connection plug-in takes it: its own records with the project's
        /// code setup, materials, cross-sections, bolt assemblies and report setup.
        /// </summary>
        public ConnectionDataManagerData GetConnectionPluginData(ConnDataWr connection)
        {
            ConnectionDataManagerData result = ConnectionDataManagerData.Default;
            result.Data = Data.CreateConnectionItem(connection.ConnectionId);
            return result;
        }

        /// <summary>
        /// Writes what the connection plug-in gives back into the project: the connection's own
        /// records, and the shared materials, cross-sections and bolt assemblies it may have added.
        /// False when it gives back no data.
        /// </summary>
        public bool SetConnectionPluginData(ConnDataWr connection, ConnectionDataManagerData result)
        {
            if (connection == null || result == null || result.Data == null)
                return false;

            ConnectionDataContract item = result.Data;
            ConnData conn = connection.GetReal();
            if (item.HeaderData != null)
                connection.HeaderData = item.HeaderData;
            conn.Beams = item.Beams;
            conn.Loads = item.Loads;
            conn.Forces = item.Forces;
            conn.ForcesPercentage = item.ForcesPercentage;
            conn.OpCommands = item.OpCommands;
            conn.DissipativeZones = item.DissipativeZones;
            conn.Parameters = item.Parameters;
            conn.ParamModelLinks = item.ParamModelLinks;
            conn.ClippingBox = item.ClippingBox;
            conn.CostEstimationResults = item.CostEstimationResults;

            myMaterial.UpdateSource(item.Materials);
            myCrossSection.UpdateSource(item.CrossSections);
            myBoltAssembly.UpdateSource(item.BoltAssembly);
            return true;
        }

        #endregion

        /// <summary>
        /// The project's code and subcode change with its code setup, which is built again as its
        /// only entry under key 1.
        /// </summary>
        public void SetDesignCode(CodeType countryCode, AmericanSubcode subcode, WsLibData codeSetup)
        {
            ProjectData.CountryCode = countryCode;
            ProjectData.AmericanSubcode = subcode;
            myCodeSetup.Clean();
            Data.CodeSetup = codeSetup;
            myCodeSetup.Initialize(new Dictionary<int, WsLibData> { { 1, codeSetup } });
        }

        /// <summary>The library records of every connection's beams and operations.</summary>
        private IEnumerable<LibItemData> ConnectionItemsData()
        {
            foreach (ConnDataWr conn in myConnection.List)
            {
                foreach (BeamData beam in conn.BeamsPtr?.Values ?? Enumerable.Empty<BeamData>())
                    if (beam.Data != null) yield return beam.Data;
                foreach (OpCommandData op in conn.OpCommandsPtr?.Values ?? Enumerable.Empty<OpCommandData>())
                    if (op.Data != null) yield return op.Data;
            }
        }

        private static IEnumerable<T> ReadProps<T>(LibItemData data) where T : class, new()
        {
            if (data?.Data == null)
                yield break;
            foreach (KeyValuePair<int, DataRec> rec in data.Data)
            {
                if (rec.Value.TypeValue == TypeValue.XmlObject && rec.Value.Type == typeof(T).Name)
                {
                    T prop = data.ReadObject<T>(rec.Key);
                    if (prop != null) yield return prop;
                }
            }
        }
    }
}
