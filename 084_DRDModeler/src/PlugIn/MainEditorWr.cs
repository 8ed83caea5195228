/*
 * Keeps the editor's project-wide state in id-keyed wrapper collections, each registered for undo.
 * Three collections hold a single entry: project data, code setup and report setup. The others
 * hold many entries: materials, cross-sections, design items, member data and DRD material
 * entries. InitializeData fills every collection from one data contract, and the other methods
 * query and edit them. Those edits keep the material-id lists inside the DRD material entries in
 * step with the materials collection. GetDRDesignPluginData packs one design item and the shared
 * collections into a condition set. SetDRDesignPluginData writes back only the sections the host
 * data manager reports as used.
 */
using DRDModeler.Data;
using DRDModeler.DRDPlugIn;
using SyneLin.Common;
using SyneLin.Common.Parameters;
using SyneLin.Common.PlugIn;
using SyneLin.WsCommon;
using SyneLin.WsLib;
using SyneLin.WsLib.PlugIn;
using SyneLin.WsLibCssClient;
using SyneLin.WsLibCssService;
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;

namespace DRDModeler.PlugIn
{
    /// <summary>
    /// Serves both as the editor's data controller and as the IDefaultMaterial provider; the
    /// constructor registers this same instance in Container under both interfaces.
    /// </summary>
    public class MainEditorWr : WrController<MainDataContract>, IMainEditorWr, IDefaultMaterial
    {
        /// <summary>
        /// Holds one entry under key 1, as do myCodeSetup and myReportSetup; the ProjectData,
        /// CodeSetup and ReportSetup properties read that key.
        /// </summary>
        DiWrapperDictionary<ProjectData, ProjectDataWr> myProjectData;
        DiWrapperDictionary<WsLibData, WsLibDataWr<WsLibData>> myCodeSetup;
        DiWrapperDictionary<ReportSetupData, ReportSetupWr> myReportSetup;
        /// <summary>
        /// Materials keyed by id; these ids are what DRD material entries list in ListMaterials and
        /// what material records refer to through MaterialId.
        /// </summary>
        DiWrapperDictionary<MaterialData, MaterialDiWrapper> myMaterial;
        DiWrapperDictionary<CrossSectionData, CssDiWrapper> myCrossSection;
        DiWrapperDictionary<MainData, MainDataWr> myItems;
        DiWrapperDictionary<MemberDataData, MemberDataWr> myMemberData;
        /// <summary>
        /// Each entry lists material ids; AddDRDMaterialData and AddMaterialToDRDMaterialData take
        /// a material id out of the first entry that lists it before adding it elsewhere.
        /// </summary>
        DiWrapperDictionary<DRDMaterialData, DRDMaterialDataWr> myDRDMaterialData;
        public MainEditorWr(IUrService ur)
            : base(ur)
        {
            // Every collection is built on the shared Container with the same arguments and is
            // then passed to RegUndoContainer, so it joins the undo service given to the base
            // constructor.
            this.myProjectData = new DiWrapperDictionary<ProjectData, ProjectDataWr>(Container, null,
                OutlineTree.QuotePlugin(17190)
                , true);
            RegUndoContainer(myProjectData);

            myCodeSetup = new DiWrapperDictionary<WsLibData, WsLibDataWr<WsLibData>>(Container, null,
                OutlineTree.QuotePlugin(15833)
                , true);
            RegUndoContainer(myCodeSetup);

            myReportSetup = new DiWrapperDictionary<ReportSetupData, ReportSetupWr>(Container, null,
                      OutlineTree.QuotePlugin(16594)
                      , true);
            RegUndoContainer(myReportSetup);

            myMaterial = new DiWrapperDictionary<MaterialData, MaterialDiWrapper>(Container, null,
                      OutlineTree.QuotePlugin(6232)
                      , true);
            RegUndoContainer(myMaterial);

            myDRDMaterialData = new DiWrapperDictionary<DRDMaterialData, DRDMaterialDataWr>(Container, null,
                     OutlineTree.QuotePlugin(16544), true);
            RegUndoContainer(myDRDMaterialData);

            myCrossSection = new DiWrapperDictionary<CrossSectionData, CssDiWrapper>(Container, null,
                      OutlineTree.QuotePlugin(16504)
                      , true);
            RegUndoContainer(myCrossSection);

            this.myItems = new DiWrapperDictionary<MainData, MainDataWr>(Container, null,
                          OutlineTree.QuotePlugin(16575)
                          , true);
            RegUndoContainer(myItems);

            myMemberData = new DiWrapperDictionary<MemberDataData, MemberDataWr>(Container, null,
                     OutlineTree.QuotePlugin(16517)
                     , true);
            RegUndoContainer(myMemberData);

            // Components resolved from Container can then reach this editor through IMainEditorWr
            // and its default materials through IDefaultMaterial; the two data-access types are
            // plain type mappings, so each resolve yields a new instance.
            Container.RegisterInstance<IMainEditorWr>(this);
            Container.RegisterInstance<IDefaultMaterial>(this);
            Container.RegisterType<IDalLibCss, DalLibCss>();
            Container.RegisterType<IDalLibMaterial, DalLibMaterial>();
        }
        public ProjectDataWr ProjectData
        {
            get
            {
                // Key 1 is the only key that InitializeData and SetDesignCode put into these
                // one-entry collections.
                return myProjectData[1];
            }
        }
        public WsLibDataWr<WsLibData> CodeSetup
        {
            get
            {
                return myCodeSetup[1];
            }
        }
        public ReportSetupWr ReportSetup
        {
            get
            {
                return myReportSetup[1];
            }
        }
        /// <summary>
        /// Returns the live collection, so callers can add or remove materials directly without
        /// going through this class.
        /// </summary>
        public DiWrapperDictionary<MaterialData, MaterialDiWrapper> Materials
        {
            get
            {
                return myMaterial;
            }
        }
        public DiWrapperDictionary<CrossSectionData, CssDiWrapper> CrossSections
       {
            get
            {
                return myCrossSection;
            }
        }
        public DiWrapperDictionary<MainData, MainDataWr> DRDesigns
        {
            get
            {
                return this.myItems;
            }
        }
        public DiWrapperDictionary<MemberDataData, MemberDataWr> MemberData
        {
            get
            {
                return myMemberData;
            }
        }
        public DiWrapperDictionary<DRDMaterialData, DRDMaterialDataWr> DRDMaterialData
        {
            get
            {
                return myDRDMaterialData;
            }
        }
        /// <summary>
        /// RegCApp runs first. Each single-entry section is then wrapped into a new dictionary
        /// under key 1, while the multi-entry collections take their dictionaries straight from the
        /// contract's getters.
        /// </summary>
        public override void InitializeData(MainDataContract dataInput)
        {
            RegCApp(dataInput);
            Dictionary<int, ProjectData> dicProjectsData = new Dictionary<int, ProjectData>();
            dicProjectsData.Add(1, dataInput.ProjectData);
            this.myProjectData.Initialize(dicProjectsData);

            Dictionary<int, WsLibData> dicCodeSetupsData = new Dictionary<int, WsLibData>();
            dicCodeSetupsData.Add(1, dataInput.CodeSetup);
            this.myCodeSetup.Initialize(dicCodeSetupsData);

            Dictionary<int, ReportSetupData> dicReportDRDsData = new Dictionary<int, ReportSetupData>();
            dicReportDRDsData.Add(1, dataInput.ReportSetup);
            myReportSetup.Initialize(dicReportDRDsData);

            // Runs only after myReportSetup is filled, because the ReportSetup property reads key
            // 1 of that collection.
            ReportSetup.CheckData(true);

            myMaterial.Initialize(dataInput.GetMaterialsData());

            myCrossSection.Initialize(dataInput.GetCrossSectionsData());

            myDRDMaterialData.Initialize(dataInput.GetDRDMaterialsData());

            this.myItems.Initialize(dataInput.GetItemsData());

            this.myMemberData.Initialize(dataInput.GetMemberDatasData());
        }
        /// <summary>
        /// Starts from the ids that myMaterial.GetUnusedMaterials reports against the
        /// cross-sections. It then drops any id still referenced by a material record in a geometry
        /// or reinforcement of any design item. Example: the first call returns [3, 5] and one
        /// geometry record holds MaterialId 5, so the result is [3].
        /// </summary>
        public List<int> UnusedMaterials()
        {
            List<int> lstUnusedMatIds = this.myMaterial.GetUnusedMaterials(this.myCrossSection);

            // A null or empty first result is returned as is and skips the scan of the design
            // items.
            if (lstUnusedMatIds == null || lstUnusedMatIds.Count==0)
                return lstUnusedMatIds;

            // Used as a set: only the keys matter and the values stay null, and the ContainsKey
            // check keeps Add from throwing on a repeated id.
            Dictionary<int, string> usedMatIds = new Dictionary<int, string>();
            foreach (MainDataWr src in this.myItems.Values)
            {
                foreach (GeomData geom in src.GeomsData.Values)
                {
                    if (geom.RecData.Records.Values.Any(g => g.TypeName == OutlineTree.QuotePlugin(35972)))
                    {
                        foreach (DataRec dR in geom.RecData.Records.Values.Where(g => g.TypeName == OutlineTree.QuotePlugin(35972)))
                        {
                            // A record of this type whose MatOpCmdProp is null contributes no id.
                            DataWrapper<MatOpCmdProp> item = dR.MatOpCmdProp;
                            if (item != null)
                            {
                                if (!usedMatIds.ContainsKey(item.Local.MaterialId))
                                {
                                    usedMatIds.Add(item.Local.MaterialId, null);
                                }
                            }
                        }
                    }
                }

                //stirrups and longitudinal
                foreach (ReinforData reinf in src.ReinforsData.Values)
                {
                    // Same scan as for geometries, run over the reinforcement records of the same
                    // design item.
                    if (reinf.RecData.Records.Values.Any(r => r.TypeName == OutlineTree.QuotePlugin(35972)))
                    {
                        foreach (DataRec dR in reinf.RecData.Records.Values.Where(r => r.TypeName == OutlineTree.QuotePlugin(35972)))
                        {
                            DataWrapper<MatOpCmdProp> item = dR.MatOpCmdProp;
                            if (item != null)
                            {
                                if (!usedMatIds.ContainsKey(item.Local.MaterialId))
                                {
                                    usedMatIds.Add(item.Local.MaterialId, null);
                                }
                            }
                        }
                    }
                }
            }

            // Each used id that is also in the unused list is removed once, leaving only ids no
            // record refers to.
            foreach (int matId in usedMatIds.Keys)
            {
                if (lstUnusedMatIds.Contains(matId))
                    lstUnusedMatIds.Remove(matId);
            }
            return lstUnusedMatIds;
        }
        /// <summary>
        /// First removes each unused material from myMaterial. It then strips the same ids from
        /// every DRD material entry and calls SetNewItem only for entries whose list got shorter.
        /// Example: with unused ids [3], an entry listing [2, 3, 5] becomes [2, 5] and is marked,
        /// while an entry listing [2] is left alone.
        /// </summary>
        public void DeleteUnusedMaterials()
        {
            List<int> lstUnusedMatIds = UnusedMaterials();
            if (lstUnusedMatIds != null)
            {
                foreach (int matId in lstUnusedMatIds)
                {
                    bool suc = this.myMaterial.RemoveItem(myMaterial.GetItem(matId));
                }
            }

            foreach (DRDMaterialDataWr dRDMaterialData in this.myDRDMaterialData.Values)
            {
                // Works on a copy so that the count comparison below can tell whether anything was
                // removed; the copy is then assigned back rather than the list being edited in
                // place.
                List<int> lstMatIds = dRDMaterialData.ListMaterials.ToList();
                
                foreach (int matId in lstUnusedMatIds)
                    if (lstMatIds.Contains(matId))
                    {
                        bool sus = lstMatIds.Remove(matId);
                    }
                if (lstMatIds.Count != dRDMaterialData.ListMaterials.Count)
                {
                    dRDMaterialData.ListMaterials = lstMatIds;
                    // The same assign-then-SetNewItem pair follows every change to ListMaterials
                    // in this class.
                    this.myDRDMaterialData.SetNewItem(dRDMaterialData.Id);
                }
            }
        }
        /// <summary>
        /// Returns whatever id myCrossSection.AddItem gives the new cross-section.
        /// </summary>
        public int AddCrossSection(CrossSectionData basic)
        {
            return myCrossSection.AddItem(basic);
        }
        /// <summary>
        /// Adds basic.Data as a new item, so the copy gets its own id from AddItem.
        /// </summary>
        public int CopyCrossSection(CssDiWrapper basic)
        {
            return AddCrossSection(basic.Data);
        }
        /// <summary>
        /// Handles only steel and concrete; any other type, reinforcement and prestress steel
        /// included, throws NotSupportedException. The first stored material of the requested type
        /// wins. Only when there is none does it fall back to the default for the project's
        /// CodeType.
        /// </summary>
        public MaterialMprlData GetActualMaterial(MaterialType type)
        {
            if (type == MaterialType.MtSteel)
            {
                MaterialDiWrapper item = Materials.Values.FirstOrDefault(o => o.MaterialType == type);
                if (item == null)
                    return DefaultMaterials.GetSteel(ProjectData.CodeType);
                else
                    return item.GetMaterialMprlData();
            }
            else if (type == MaterialType.MtConcrete)
            {
                MaterialDiWrapper item = Materials.Values.FirstOrDefault(o => o.MaterialType == type);
                if (item == null)
                    return DefaultMaterials.GetConcrete(ProjectData.CodeType);
                else
                    return item.GetMaterialMprlData();
            }
            else
                throw new NotSupportedException();
        }
        /// <summary>
        /// Returns true as soon as any geometry record of the cross-section record type, in any
        /// design item, refers to idCss through CssProp; records of other types are not inspected.
        /// </summary>
        internal bool IsUsedCss(int idCss)
        {
            foreach (MainDataWr dRDData in this.myItems.Values)
            {
                foreach (GeomData geom in dRDData.GeomsData.Values)
                {
                    foreach (DataRec rRec in geom.RecData.Records.Values)
                        if (rRec.TypeName == OutlineTree.QuotePlugin(18325))
                        {
                            if (rRec.CssProp.Local.CssId == idCss)
                                return true;
                        }
                }
            }
            return false;
        }
        internal void BeforeDeleteCss(int idCss)
        {
        }
        /// <summary>
        /// Creates a new design wrapper from the pattern, adds it to myItems and returns the id
        /// that AddItem assigns.
        /// </summary>
        internal int AddDRDesign(MainData pattern)
        {
            MainDataWr dRDData = new MainDataWr(null);
            if (pattern != null)
            {
                // The pattern object itself gets a fresh header Guid before initialization, so the
                // new design does not carry the pattern's previous Guid; a null pattern reaches
                // InitialInitialize unchanged.
                pattern.Header.Guid = Guid.NewGuid();
            }
            dRDData.InitialInitialize(pattern, 0);
            return this.myItems.AddItem(dRDData);
        }
        /// <summary>
        /// Builds a condition set holding src's main data and its own sub-collections, plus every
        /// shared material, cross-section and DRD material entry. Code setup, report setup and
        /// project data each go in under key 1. The set also carries the id and name of every
        /// design item, and one member data entry.
        /// </summary>
        internal DRDDataManagerData GetDRDesignPluginData(MainDataWr src)
        {
            DRDDataManagerData data = new DRDDataManagerData();
            data.ConditionSet.MainData = src.Data;
            data.ConditionSet.CodeSetups.Add(1, CodeSetup.Data);
            foreach (MaterialDiWrapper matDiWr in this.myMaterial.Values)
                data.ConditionSet.Materials.Add(matDiWr.Id, matDiWr.Data);
            foreach (CssDiWrapper cssDiWr in this.myCrossSection.Values)
                data.ConditionSet.CrossSections.Add(cssDiWr.Id, cssDiWr.Data);
            foreach (DRDMaterialDataWr dRDMaterialData in this.myDRDMaterialData.Values)
                data.ConditionSet.DRDMaterials.Add(dRDMaterialData.Id, dRDMaterialData.Data);

            data.ConditionSet.Geoms = src.GeomsData;
            data.ConditionSet.CalcCases = src.CalcCasesData;
            data.ConditionSet.InternalForces = src.InternalForcesData;
            data.ConditionSet.LoadImpulses = src.LoadImpulsesData;
            data.ConditionSet.Reinfors = src.ReinforsData;
            data.ConditionSet.SectionResultSettings = src.SectionResultSettingsData;
            data.ConditionSet.CheckSettings = src.CheckSettingsData;
            data.ConditionSet.Parameters = src.ParametersData;
            data.ConditionSet.ParameterModelLinks = src.ParameterModelLinksData;
            data.ConditionSet.ReportSetups.Add(1, ReportSetup.Data);
            data.ConditionSet.Projects.Add(1, ProjectData.Data);

            // Lists every design item's id and Name, src included; the ContainsKey check skips a
            // key already present in the set.
            foreach (MainDataWr item in this.myItems.Values)
            {
                if (!data.ConditionSet.DRDesigns.ContainsKey(item.Id))
                    data.ConditionSet.DRDesigns.Add(item.Id, item.Name);
            }

            // Picks the member data whose id equals src.MemberId, otherwise the first one. When
            // the collection is empty, a new MemberDataData is sent under key 1, so this step
            // always adds exactly one entry.
            MemberDataWr memberData = myMemberData.Values.Any(m => m.Id == src.MemberId)
                ? myMemberData.Values.FirstOrDefault(m => m.Id == src.MemberId)
                : myMemberData.Values.FirstOrDefault();
            if (memberData == null)
                data.ConditionSet.MemberData.Add(1, new MemberDataData());
            else
                data.ConditionSet.MemberData.Add(memberData.Id, memberData.Data);
            return data;
        }
        /// <summary>
        /// Each section is copied back only when HostDataManager.UsedData reports its name. Shared
        /// collections go through UpdateWrapperCollection and set itemIsChanged. Sections owned by
        /// toWr go through UpdateDictionary, run the matching dependent-data update and set
        /// geomIsChanged. The return value is true when anything changed.
        /// </summary>
        internal bool SetDRDesignPluginData(MainDataWr toWr, DRDDataManagerData data)
        {   
            bool itemIsChanged = false;
            bool geomIsChanged = false;
            if (data.HostDataManager.UsedData(myCodeSetup.Name))
            {
                if (data.HostDataManager.UpdateWrapperCollection(data.ConditionSet.CodeSetups, myCodeSetup))
                    itemIsChanged = true;
            }
            if (data.HostDataManager.UsedData(myCrossSection.Name))
            {
                if (data.HostDataManager.UpdateWrapperCollection(data.ConditionSet.CrossSections, myCrossSection))
                    itemIsChanged = true;
            }
            if (data.HostDataManager.UsedData(myMaterial.Name))
            {
                if (data.HostDataManager.UpdateWrapperCollection(data.ConditionSet.Materials, myMaterial))
                    itemIsChanged = true;
            }
            if (data.HostDataManager.UsedData(myMemberData.Name))
            {
                if (data.HostDataManager.UpdateWrapperCollection(data.ConditionSet.MemberData, myMemberData))
                    itemIsChanged = true;
            }
            if (data.HostDataManager.UsedData(myDRDMaterialData.Name))
            {
                if (data.HostDataManager.UpdateWrapperCollection(data.ConditionSet.DRDMaterials, myDRDMaterialData))
                    itemIsChanged = true;
            }
            // Geometry is written back first among toWr's sections, and
            // UpdateDependDataAfterUpdateGeom runs right away when UpdateDictionary reports a
            // change.
            if (data.HostDataManager.UsedData(OutlineTree.QuotePlugin(18350)))
            {
                if (data.HostDataManager.UpdateDictionary(OutlineTree.QuotePlugin(18350), data.ConditionSet.Geoms, toWr.GeomsData))
                {
                    toWr.UpdateDependDataAfterUpdateGeom();
                    geomIsChanged = true;
                }
            }
            if (data.HostDataManager.UsedData(OutlineTree.QuotePlugin(18365)))
            {
                if (data.HostDataManager.UpdateDictionary(OutlineTree.QuotePlugin(18365), data.ConditionSet.CalcCases, toWr.CalcCasesData))
                {
                    toWr.UpdateDependDataAfterUpdateCalcCases();
                    geomIsChanged = true;
                }
            }
            if (data.HostDataManager.UsedData(OutlineTree.QuotePlugin(18382)))
            {
                if (data.HostDataManager.UpdateDictionary(OutlineTree.QuotePlugin(18382), data.ConditionSet.LoadImpulses, toWr.LoadImpulsesData))
                {
                    toWr.UpdateDependDataAfterUpdateLoadImpulses(null);
                    geomIsChanged = true;
                }
            }
            if (data.HostDataManager.UsedData(OutlineTree.QuotePlugin(18413)))
            {
                if (data.HostDataManager.UpdateDictionary(OutlineTree.QuotePlugin(18413), data.ConditionSet.InternalForces, toWr.InternalForcesData))
                {
                    toWr.UpdateDependDataAfterUpdateInternalForces();
                    geomIsChanged = true;
                }
            }
            if (data.HostDataManager.UsedData(OutlineTree.QuotePlugin(18434)))
            {
                // Reinforcements, section result settings and check settings all end in
                // UpdateDependDataAfterUpdateSettings, so that call can run up to three times in
                // one pass.
                if (data.HostDataManager.UpdateDictionary(OutlineTree.QuotePlugin(18434), data.ConditionSet.Reinfors, toWr.ReinforsData))
                {
                    toWr.UpdateDependDataAfterUpdateSettings();
                    geomIsChanged = true;
                }
            }
            if (data.HostDataManager.UsedData(myReportSetup.Name))
            {
                if (data.HostDataManager.UpdateWrapperCollection(data.ConditionSet.ReportSetups, myReportSetup))
                    itemIsChanged = true;
            }
            if (data.HostDataManager.UsedData(OutlineTree.QuotePlugin(18467)))
            {
                if (data.HostDataManager.UpdateDictionary(OutlineTree.QuotePlugin(18467), data.ConditionSet.SectionResultSettings, toWr.SectionResultSettingsData))
                {
                    toWr.UpdateDependDataAfterUpdateSettings();
                    geomIsChanged = true;
                }
            }
            if (data.HostDataManager.UsedData(OutlineTree.QuotePlugin(18500)))
            {
                if (data.HostDataManager.UpdateDictionary(OutlineTree.QuotePlugin(18500), data.ConditionSet.CheckSettings, toWr.CheckSettingsData))
                {
                    toWr.UpdateDependDataAfterUpdateSettings();
                    geomIsChanged = true;
                }
            }
            if (data.HostDataManager.UsedData(OutlineTree.QuotePlugin(18531)))
            {
                if (data.HostDataManager.UpdateDictionary(OutlineTree.QuotePlugin(18531), data.ConditionSet.Parameters, toWr.ParametersData))
                {
                    toWr.UpdateDependDataAfterUpdateParameters();
                    geomIsChanged = true;
                }
            }
            if (data.HostDataManager.UsedData(OutlineTree.QuotePlugin(18558)))
            {
                if (data.HostDataManager.UpdateDictionary(OutlineTree.QuotePlugin(18558), data.ConditionSet.ParameterModelLinks, toWr.ParameterModelLinksData))
                {
                    toWr.UpdateDependDataAfterUpdateParameterModelLinks();
                    geomIsChanged = true;
                }
            }
           
            // The main data is compared after all sub-dictionaries and is replaced only when
            // MainData.IsEqual reports a difference.
            if (!MainData.IsEqual(data.ConditionSet.MainData, toWr.Data, true))
            {
                toWr.SetData(data.ConditionSet.MainData);
                geomIsChanged = true;
            }

            // Any change to a per-design section ends in one full UpdateDependData and also counts
            // as an item change. Example: when only CalcCases changed,
            // UpdateDependDataAfterUpdateCalcCases runs, then UpdateDependData, and the method
            // returns true.
            if (geomIsChanged)
            {
                toWr.UpdateDependData();
                itemIsChanged = true;
            }
            return itemIsChanged;
        }
        /// <summary>
        /// The four Contains methods each test whether myMaterial holds at least one material of
        /// the given type; an empty collection gives false.
        /// </summary>
        internal bool ContainsConcreteMaterial()
        {
            return myMaterial.Values.Any(m => m.MaterialType == MaterialType.MtConcrete);
        }
        internal bool ContainsReinforcementSteelMaterial()
        {
            return myMaterial.Values.Any(m => m.MaterialType == MaterialType.MtReinfSteel);
        }
        internal bool ContainsPrestressSteelMaterial()
        {
            return myMaterial.Values.Any(m => m.MaterialType == MaterialType.MtPrestSteel);
        }
        internal bool ContainsSteelMaterial()
        {
            return myMaterial.Values.Any(m => m.MaterialType == MaterialType.MtSteel);
        }
        /// <summary>
        /// Adds a concrete material built from the defaults for the project's CodeType. It then
        /// creates a DRD material entry that lists the id AddItem returned, so the new material
        /// belongs to an entry at once.
        /// </summary>
        internal void AddConcreteDefaultMaterial(LibItemData drdMaterialLibData)
        {
            MaterialDiWrapper wr = new MaterialDiWrapper(null);

            wr.InitialInitialize(new MaterialData()
            {
                MaterialMprl = DefaultMaterials.GetConcrete(ProjectData.CodeType)
            }, 0);

            int pos = myMaterial.AddItem(wr);
            AddDRDMaterialData(null, drdMaterialLibData, MaterialType.MtConcrete, pos, OutlineTree.QuotePlugin(13637));
        }
        /// <summary>
        /// Builds a DRD material entry that lists only materialId and carries the default assembly
        /// Guid for the project's code and matType. Its name is formatted from defaultName and the
        /// current entry count plus one. A given drdMaterialLibData supplies the design code.
        /// Returns the new entry's id.
        /// </summary>
        public int AddDRDMaterialData(DRDMaterialDataWr source, LibItemData drdMaterialLibData, MaterialType matType, int materialId, string defaultName)
        {
            DRDMaterialDataWr wr = new DRDMaterialDataWr(null);

            DRDMaterialData data = null;
            if (source != null)
            {
                // With a source, its Data is taken as the base and any Assembly.ItemContext on it
                // is set to null; without one, a new DRDMaterialData is started.
                data = source.Data;
                if (data.Assembly!=null)
                {
                    if (data.Assembly.ItemContext!=null)
                        data.Assembly.ItemContext = null;
                }
            }
            else
                data = new DRDMaterialData();
            DRDMaterialData drdMaterialData = data;
            List<int> materials = new List<int>();
            materials.Add(materialId);
            drdMaterialData.SetListMaterials(materials);
            drdMaterialData.AssemblyGuid = new Guid(DRDMaterialHelper.GetDefaultDrdMaterialGuid(ProjectData.CodeType, matType));
            // Example: with two entries already present, the counter placed into the name is 3.
            drdMaterialData.Name = string.Format(OutlineTree.QuotePlugin(18595), defaultName, this.DRDMaterialData.Count + 1);

            if (drdMaterialLibData != null)
                drdMaterialData.SetDesignCode(drdMaterialLibData);

            // Only the first entry that lists materialId loses it, and the entry added below then
            // holds it.
            if (this.myDRDMaterialData.Values.Any(c => c.ListMaterials.Contains(materialId)))
            {
                DRDMaterialDataWr dRDMaterialDataWr = this.myDRDMaterialData.Values.FirstOrDefault(c => c.ListMaterials.Contains(materialId));
                List<int> lstMatIds = dRDMaterialDataWr.ListMaterials.ToList();
                bool suc = lstMatIds.Remove(materialId);
                dRDMaterialDataWr.ListMaterials = lstMatIds;
                this.myDRDMaterialData.SetNewItem(dRDMaterialDataWr.Id);
            }
            
            wr.InitialInitialize(drdMaterialData, 0);

            return this.myDRDMaterialData.AddItem(wr);
        }
        /// <summary>
        /// Moves materialId: it is taken out of the first entry that lists it and added to the
        /// entry with id drdMaterialId, unless that entry already lists it. If drdMaterialId
        /// matches no entry, the id is only removed. Example: entry 1 lists [4, 7] and entry 2
        /// lists [9]; moving 7 to 2 gives [4] and [9, 7].
        /// </summary>
        public void AddMaterialToDRDMaterialData(int materialId, int drdMaterialId)
        {
            if (this.myDRDMaterialData.Values.Any(c => c.ListMaterials.Contains(materialId)))
            {
                DRDMaterialDataWr dRDMaterialDataWr = this.myDRDMaterialData.Values.FirstOrDefault(c => c.ListMaterials.Contains(materialId));
                List<int> lstMatIds = dRDMaterialDataWr.ListMaterials.ToList();
                bool suc = lstMatIds.Remove(materialId);
                dRDMaterialDataWr.ListMaterials = lstMatIds;
                this.myDRDMaterialData.SetNewItem(dRDMaterialDataWr.Id);
            }
            if (this.myDRDMaterialData.Values.Any(c => c.Id == drdMaterialId))
            {
                DRDMaterialDataWr dRDMaterialDataWr = this.myDRDMaterialData.Values.FirstOrDefault(c => c.Id == drdMaterialId);
                if (!dRDMaterialDataWr.ListMaterials.Contains(materialId))
                {
                    List<int> lstMatIds = dRDMaterialDataWr.ListMaterials.ToList();
                    lstMatIds.Add(materialId);
                    dRDMaterialDataWr.ListMaterials = lstMatIds;
                    this.myDRDMaterialData.SetNewItem(dRDMaterialDataWr.Id);
                }
            }
        }
        /// <summary>
        /// Adds materialId to the first DRD material entry whose first listed material has the same
        /// MaterialType and which does not already list it, then stops. Nothing happens if the
        /// material id is unknown or there are no entries.
        /// </summary>
        public void UpdateDRDMaterialData(int materialId)
        {
            MaterialDiWrapper matDiWr = this.myMaterial.Values.FirstOrDefault(m => m.Id == materialId);
            if (matDiWr == null)
                return;
            if (!this.myDRDMaterialData.Values.Any())
                return;
            foreach (DRDMaterialDataWr dRDMaterialDataWr in this.myDRDMaterialData.Values)
            {
                // An empty list yields -1, which is then looked up like any other id; when no
                // material has that id, wrMat is null and the entry is skipped.
                int firstMatId = dRDMaterialDataWr.ListMaterials.Count > 0 ? dRDMaterialDataWr.ListMaterials.FirstOrDefault() : -1; 
                MaterialDiWrapper wrMat = this.myMaterial.Values.FirstOrDefault(m => m.Id == firstMatId);
                if (wrMat != null)
                {
                    if (wrMat.MaterialType == matDiWr.MaterialType)
                    {
                        if (!dRDMaterialDataWr.ListMaterials.Contains(matDiWr.Id))
                        {
                            List<int> lstMatIds = dRDMaterialDataWr.ListMaterials.ToList();
                            lstMatIds.Add(matDiWr.Id);
                            dRDMaterialDataWr.ListMaterials = lstMatIds;
                            this.myDRDMaterialData.SetNewItem(dRDMaterialDataWr.Id);
                            // The break sits inside the add branch, so an entry of the same type
                            // that already lists the id does not stop the search.
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same steps as AddConcreteDefaultMaterial, using the reinforcement-steel default and
        /// MtReinfSteel for the new DRD material entry.
        /// </summary>
        internal void AddReinforcementSteelDefaultMaterial(LibItemData drdMaterialLibData)
        {
            MaterialDiWrapper wr = new MaterialDiWrapper(null);
            
            wr.InitialInitialize(new MaterialData()
            {
                MaterialMprl = DefaultMaterials.GetReinforcementSteel(ProjectData.CodeType)
            }, 0);

            int pos = myMaterial.AddItem(wr);
            this.AddDRDMaterialData(null, drdMaterialLibData, MaterialType.MtReinfSteel, pos, OutlineTree.QuotePlugin(13643));
        }
        /// <summary>
        /// Same steps as AddConcreteDefaultMaterial, using the prestress-steel default and
        /// MtPrestSteel for the new DRD material entry.
        /// </summary>
        internal void AddPrestressSteelDefaultMaterial(LibItemData drdMaterialLibData)
        {
            MaterialDiWrapper wr = new MaterialDiWrapper(null);
            
            wr.InitialInitialize(new MaterialData()
            {
                MaterialMprl = DefaultMaterials.GetPrestressSteel(ProjectData.CodeType)
            }, 0);

            int pos = myMaterial.AddItem(wr);
            AddDRDMaterialData(null, drdMaterialLibData, MaterialType.MtPrestSteel, pos, OutlineTree.QuotePlugin(13646));
        }
        /// <summary>
        /// Same steps as AddConcreteDefaultMaterial, using the steel default and MtSteel for the
        /// new DRD material entry.
        /// </summary>
        internal void AddSteelDefaultMaterial(LibItemData drdMaterialLibData)
        {
            MaterialDiWrapper wr = new MaterialDiWrapper(null);
            
            wr.InitialInitialize(new MaterialData()
            {
                MaterialMprl = DefaultMaterials.GetSteel(ProjectData.CodeType)
            }, 0);

            int pos = myMaterial.AddItem(wr);
            AddDRDMaterialData(null, drdMaterialLibData, MaterialType.MtSteel, pos, OutlineTree.QuotePlugin(13640));
        }
        /// <summary>
        /// Initializes a new wrapper from the pattern. With nameByCount, it is named from a format
        /// using the current count plus one, so a third member data entry gets 3 when two exist.
        /// Returns the id from AddItem.
        /// </summary>
        internal int AddMemberData(MemberDataData pattern, bool nameByCount)
        {
            MemberDataWr memberData = new MemberDataWr(null);
            memberData.InitialInitialize(pattern, 0);

            if (nameByCount)
                memberData.SetName(string.Format(OutlineTree.QuotePlugin(17718), this.myMemberData.Values.Count() + 1));

            return this.myMemberData.AddItem(memberData);
        }
        /// <summary>
        /// Adds an already built wrapper as is, with no renaming, and returns its id.
        /// </summary>
        internal int AddMemberData(MemberDataWr source)
        {
            return this.myMemberData.AddItem(source);
        }
        /// <summary>
        /// Returns the first stored steel material, or otherwise the fallback chosen in
        /// GetDefaultMaterial.
        /// </summary>
        public MaterialMprlData Steel
        {
            get
            {
                return GetDefaultMaterial(MaterialType.MtSteel);
            }
        }
        /// <summary>
        /// Matches on the type read through GetMaterialMprlData, whereas the Contains methods
        /// compare the wrapper's own MaterialType.
        /// </summary>
        private MaterialMprlData GetDefaultMaterial(MaterialType materialType)
        {
            // Unlike GetActualMaterial, the fallback here is always the default for the CmCsn
            // code: concrete when concrete was requested, otherwise steel.
            MaterialDiWrapper find = myMaterial.Values.FirstOrDefault(m => m.GetMaterialMprlData().MaterialType == materialType);
            if (find != null)
                return find.GetMaterialMprlData();
            else if (materialType == MaterialType.MtConcrete)
                return DefaultMaterials.GetConcrete(CodeType.CmCsn);
            else
                return DefaultMaterials.GetSteel(CodeType.CmCsn);
        }
        /// <summary>
        /// Returns the first stored concrete material, or otherwise the concrete fallback chosen in
        /// GetDefaultMaterial.
        /// </summary>
        public MaterialMprlData Concrete
        {
            get
            {
                return GetDefaultMaterial(MaterialType.MtConcrete);
            }
        }
        public MaterialMprlData BoltGrade
        {
            get
            {
                throw new NotSupportedException();
            }
        }
        /// <summary>
        /// Sets the code type and national annex on ProjectData and calls UpdateData. It then
        /// rebuilds the code setup collection from the new setup, so the CodeSetup property returns
        /// it afterwards.
        /// </summary>
        internal void SetDesignCode(MainEditorVM.WizardData wd, WsLibData codeSetup)
        {
            ProjectData.CodeType = wd.CodeType;
            ProjectData.NationalAnnex = wd.NationalAnnex;
            ProjectData.UpdateData();
            // Clearing before Initialize leaves only the new setup, under key 1, where the
            // CodeSetup property looks.
            myCodeSetup.Clear();
            Data.CodeSetup = codeSetup;
            Dictionary<int, WsLibData> dicCodeSetupsData = new Dictionary<int, WsLibData>();
            dicCodeSetupsData.Add(1, Data.CodeSetup);
            myCodeSetup.Initialize(dicCodeSetupsData);
        }
        /// <summary>
        /// Updates the report setup wrapper in place, then passes its id to SetNewItem, following
        /// the pattern used after every in-place change in this class.
        /// </summary>
        internal void SetReportSetting(ReportSetupData newSettings)
        {
            ReportSetup.UpdateData(newSettings);
            myReportSetup.SetNewItem(ReportSetup.Id);
        }
    }
}
