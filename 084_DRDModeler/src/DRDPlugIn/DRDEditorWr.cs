/*
 * Keeps the editor's model as a set of keyed wrapper collections: geometry, calc cases, load
 * impulses, internal forces, reinforcements, materials, cross-sections, settings, and records read
 * only at key 1. The constructor creates these collections and registers them with the container,
 * and InitializeData fills them from a DRDDataContract. The editing methods clone or create data
 * objects, name them, and add or remove them through those collections, keeping the id lists held
 * by calc cases in step with Forces and LoadImpulses. Each edit runs between Ur.BeginOperation and
 * Ur.EndOperation. EndOperation is usually called from the Ur.ConfirmOperation callback, and only
 * when that callback passes true; several methods begin an operation only when Ur.IsInOperation is
 * false, so they can run inside another method's operation. Results from Service calls arrive
 * through callbacks that write into locals, and the methods then return those locals.
 */
using System;

using System.Collections.Generic;

using System.Linq;

using System.Text;

using Unity;

using SyneLin.Common;

using SyneLin.Common.PlugIn;

using SyneLin.WsLib.PlugIn;

using SyneLin.WsLib;

using DRDModeler.PlugIn;

using SyneLin.WsLibCssService;

using SyneLin.WsLibCssClient;

using SyneLin.Common.Parameters;

using SyneLin.Controls;

using SyneLin.DRDesign;

using DRDModeler.Data;

using PrideZa.Diagnostics;

namespace DRDModeler.DRDPlugIn
{
  /// <summary>
  /// Representation of 'IDRDEditorWr'
  /// </summary>
  public class DRDEditorWr : WrDataRecorder<DRDDataContract>, IDRDEditorWr
  {
    /// <summary>
    /// Shared by all instances and written to only by the debug messages in CanDeleteBeam.
    /// </summary>
    static readonly IIdeaLogger ideaLogger = SyneLinLoggerFactory.GetLogger(OutlineTree.QuotePlugin(35431));

    #region Fields
    // Wr of DRDMaterial is stored in collection 'Materials'
    DiWrapperDictionary<ReportSetupData, ReportSetupWr> myReportSetup;
    DiWrapperDictionary<DRDHeaderData, DRDHeaderDataWr> myHeaderData;
    public DiWrapperDictionary<MemberDataData, MemberDataWr> myMemberData;
    DiWrapperDictionary<WsLibData, WsLibDataWr<WsLibData>> myCodeSetup;
    DiWrapperDictionary<ProjectData, ProjectDataWr> myProjectData;

    #endregion

    #region Constructors

    /// <summary>
    /// Every collection is built the same way, from Container, null, a name obtained through
    /// OutlineTree.QuotePlugin and a flag, and is then handed to AddCollection. The flag is false
    /// only for Forces and myHeaderData. All public collection properties are assigned here, so
    /// they are non-null for the editor's whole life.
    /// </summary>
    public DRDEditorWr(IUrService ur, IDalWsDataRecorder dr) : base(ur, dr)
    {
      Geometry = new DiWrapperDictionary<GeomData, GeomWr>(Container, null, OutlineTree.QuotePlugin(18350), true);
      AddCollection(Geometry);
      // The same OutlineTree.QuotePlugin argument is later passed to
      // Container.Resolve<IDiWrapperCollection> by the methods that call UpdateItem on a calc case
      // after changing its internal force or load impulse ids.
      Loads = new DiWrapperDictionary<CalcCaseData, CalcCaseDataWr>(Container, null, OutlineTree.QuotePlugin(18365), true);
      AddCollection(Loads);
      LoadImpulses = new DiWrapperDictionary<LoadImpulseData, LoadImpulseDataWr>(Container, null, OutlineTree.QuotePlugin(18382), true);
      AddCollection(LoadImpulses);
      // InsertInternalForces resolves an IDiWrapperCollection with this same
      // OutlineTree.QuotePlugin argument before calling UpdateItem on shifted forces.
      Forces = new DiWrapperDictionary<InternalForcesData, InternalForcesDataWr>(Container, null, OutlineTree.QuotePlugin(18413), false);
      AddCollection(Forces);
      Reinforcements = new DiWrapperDictionary<ReinforData, ReinforWr>(Container, null, OutlineTree.QuotePlugin(18434), true);
      AddCollection(Reinforcements);
      Materials = new DiWrapperDictionary<MaterialData, MaterialDiWrapper>(Container, null, OutlineTree.QuotePlugin(6232), true);
      AddCollection(Materials);
      DRDMaterialData = new DiWrapperDictionary<DRDMaterialData, DRDMaterialDataWr>(Container, null, OutlineTree.QuotePlugin(16544), true);
      AddCollection(DRDMaterialData);
      CrossSections = new DiWrapperDictionary<CrossSectionData, CssDiWrapper>(Container, null, OutlineTree.QuotePlugin(16504), true);
      AddCollection(CrossSections);
      myReportSetup = new DiWrapperDictionary<ReportSetupData, ReportSetupWr>(Container, null, OutlineTree.QuotePlugin(16594), true);
      AddCollection(myReportSetup);
      myCodeSetup = new DiWrapperDictionary<WsLibData, WsLibDataWr<WsLibData>>(Container, null, OutlineTree.QuotePlugin(15833), true);
      AddCollection(myCodeSetup);
      // The header is a single object in the contract, not a dictionary, and InitializeData wraps
      // it under key 1 to fit this collection.
      myHeaderData = new DiWrapperDictionary<DRDHeaderData, DRDHeaderDataWr>(Container, null, OutlineTree.QuotePlugin(28044), false);
      AddCollection(myHeaderData);
      myMemberData = new DiWrapperDictionary<MemberDataData, MemberDataWr>(Container, null, OutlineTree.QuotePlugin(16517), true);
      AddCollection(myMemberData);
      myProjectData = new DiWrapperDictionary<ProjectData, ProjectDataWr>(Container, null, OutlineTree.QuotePlugin(40963), true);
      AddCollection(myProjectData);
      ResultSections = new DiWrapperDictionary<SectionResultSettings, SectionResultSettingsWr>(Container, null, OutlineTree.QuotePlugin(18467), true);
      AddCollection(ResultSections);
      CheckSettings = new DiWrapperDictionary<CheckSetting, CheckSettingWr>(Container, null, OutlineTree.QuotePlugin(18500), true);
      AddCollection(CheckSettings);
      Parameters = new DiWrapperDictionary<ParameterData, ParameterWr>(Container, null, OutlineTree.QuotePlugin(18531), true);
      AddCollection(Parameters);
      ParamModelLinks = new DiWrapperDictionary<ParameterModelLink, ParameterModelLinkWr>(Container, null, OutlineTree.QuotePlugin(18558), true);
      AddCollection(ParamModelLinks);

      // The editor registers itself under both interfaces only after every collection exists, so
      // anything that later resolves IDRDEditorWr or IWrDataRecorder from Container gets this
      // instance with all collections in place.
      Container.RegisterInstance<IDRDEditorWr>(this);
      Container.RegisterInstance<IWrDataRecorder>(this);
    }

    #endregion

    /// <summary>The editor's container, where its collections are registered and its wrappers resolved.</summary>
    public IUnityContainer GetResourceContext()
    {
      return Container;
    }

    #region Properties
    /// <summary>
    /// DAL directly for IDRDEditorDAL Need to define Save of DataRecorder
    /// </summary>
    public IDRDEditorDAL Dal
    {
      // The as-cast yields null when the recorder passed to the constructor does not implement
      // IDRDEditorDAL, so callers must check the result before using it.
      get { return DataRecorder as IDRDEditorDAL; }
    }

    /// <summary>
    /// Collection of wapped materials
    /// </summary>
    public DiWrapperDictionary<MaterialData, MaterialDiWrapper> Materials { get; private set; }

    /// <summary>
    /// Collection of DRDMaterialData for materials used in DR-Design
    /// </summary>
    public DiWrapperDictionary<DRDMaterialData, DRDMaterialDataWr> DRDMaterialData { get; private set; }

    /// <summary>
    /// Collection of character sections from connections
    /// </summary>
    public DiWrapperDictionary<CrossSectionData, CssDiWrapper> CrossSections { get; private set; }

    /// <summary>
    /// Collection of geometry of members
    /// </summary>
    public DiWrapperDictionary<GeomData, GeomWr> Geometry { get; private set; }

    /// <summary>
    /// Collection of calc cases - patterns
    /// </summary>
    public DiWrapperDictionary<CalcCaseData, CalcCaseDataWr> Loads { get; private set; }

    /// <summary>
    /// Collection of loads (point surface..) acting on the system
    /// </summary>
    public DiWrapperDictionary<LoadImpulseData, LoadImpulseDataWr> LoadImpulses { get; private set; }

    /// <summary>
    /// Collection of internal forces
    /// </summary>
    public DiWrapperDictionary<InternalForcesData, InternalForcesDataWr> Forces { get; private set; }

    /// <summary>
    /// Collection of reinforcements
    /// </summary>
    public DiWrapperDictionary<ReinforData, ReinforWr> Reinforcements { get; private set; }

    /// <summary>
    /// Wr of report
    /// </summary>
    public ReportSetupWr ReportSetup { get { return myReportSetup.SelectOrCreate(1); } }

    /// <summary>
    /// Header Wr
    /// </summary>
    public DRDHeaderDataWr HeaderData
    {
      // Key 1 is the key InitializeData uses for the loaded header, so this returns that header.
      // SelectOrCreate creates the entry at key 1 if it is absent.
      get { return myHeaderData.SelectOrCreate(1); }
    }

    /// <summary>
    /// Member data is read at key 1, in the same way as the header, report setup, code setup and
    /// project data.
    /// </summary>
    public MemberDataWr MemberData
    {
      get { return myMemberData.SelectOrCreate(1); }
    }

    /// <summary>
    /// Clone of code setup
    /// </summary>
    public IDiWrapper CloneCodeSetup
    {
      // The code setup wrapper at key 1 is returned through the IDiWrapper interface.
      // ChangeCodeSetup writes into the same key through the indexer.
      get { return (IDiWrapper)myCodeSetup.SelectOrCreate(1); }
    }

    /// <summary>
    /// Wr of project data
    /// </summary>
    public ProjectDataWr ProjectData
    {
      get
      {
        // Project data follows the same key-1 rule as the other single-record properties.
        return myProjectData.SelectOrCreate(1);
      }
    }

    /// <summary>
    /// Result settings
    /// </summary>
    public DiWrapperDictionary<SectionResultSettings, SectionResultSettingsWr> ResultSections { get; private set; }

    /// <summary>
    /// Check settings.
    /// </summary>
    public DiWrapperDictionary<CheckSetting, CheckSettingWr> CheckSettings { get; private set; }

    /// <summary>
    /// Collection of wrapped parameters
    /// </summary>
    public DiWrapperDictionary<ParameterData, ParameterWr> Parameters { get; private set; }

    /// <summary>
    /// Collection of wrapped links of parameters to model objects
    /// </summary>
    public DiWrapperDictionary<ParameterModelLink, ParameterModelLinkWr> ParamModelLinks { get; private set; }

    #endregion

    #region Methods

    #region Set data events

    /// <summary>
    /// Executes when data collection has been changed
    /// </summary>
    public override void OnDataChanged(IDiWrapperCollection collection, DiCollectionChangedArgs arg)
    {
    }
    #endregion

    #region Initialization

    /// <summary>
    /// The base initialisation runs first, and then each collection receives its part of the
    /// contract through SetData. The order among the collections has no dependency in the code
    /// shown, except that ReportSetup is read only after myReportSetup has been loaded.
    /// </summary>
    public override void InitializeData(DRDDataContract dataInput)
    {
      base.InitializeData(dataInput);
      Geometry.SetData(dataInput.Geometry);
      Loads.SetData(dataInput.Loads);
      Forces.SetData(dataInput.Forces);
      LoadImpulses.SetData(dataInput.LoadImpulses);
      Reinforcements.SetData(dataInput.Reinforcements);
      Materials.SetData(dataInput.Materials);
      DRDMaterialData.SetData(dataInput.DRDMaterialData);
      CrossSections.SetData(dataInput.CrossSections);
      myReportSetup.SetData(dataInput.ReportSetup);
      // The ReportSetup getter calls SelectOrCreate(1), which may create an entry when the
      // contract had none. The flag is cleared straight after loading, so the freshly loaded setup
      // starts out unmodified.
      ReportSetup.IsModified = false;
      myCodeSetup.SetData(dataInput.CodeSetup);
      // HeaderData reads key 1, so the single header object from the contract is put into a
      // one-entry dictionary under that key before SetData.
      Dictionary<int, DRDHeaderData> headerData = new Dictionary<int, DRDHeaderData>();
      headerData.Add(1, dataInput.HeaderData);
      myHeaderData.SetData(headerData);
      myMemberData.SetData(dataInput.MemberData);
      ResultSections.SetData(dataInput.ResultSections);
      myProjectData.SetData(dataInput.ProjectData);
      CheckSettings.SetData(dataInput.CheckSettings);
      Parameters.SetData(dataInput.Parameters);
      ParamModelLinks.SetData(dataInput.ParamModelLinks);
    }

    /// <summary>
    /// The raw material data is searched first, and the first entry whose MaterialType matches is
    /// returned. Each entry is cast to MaterialMprlData, so every stored material must be of that
    /// type. When no entry matches, a default is built from the Code of the first wrapped material.
    /// First() throws InvalidOperationException if Materials is empty, so at least one material
    /// must already exist.
    /// </summary>
    public MaterialMprlData GetDefaultMaterial(MaterialType prefered)
    {
      var first = Data.Materials.Values.FirstOrDefault(m => ((MaterialMprlData)m).MaterialType == prefered);
      if (first != null)
        return (MaterialMprlData)first;
      return MaterialMprlData.GetDefault(Materials.Values.First().Code, prefered);
    }

    /// <summary>
    /// Adds the material, then looks up the catalog Guid for its code and type and asks Service for
    /// the library item. The callback creates a matching DRDMaterialData entry that refers to the
    /// new material id. The return value is the id from Materials, not the DRDMaterialData id. The
    /// callers in this class use the default false while an operation they began is still open, so
    /// no separate operation is opened for them.
    /// </summary>
    public int AddMaterial(MaterialMprlData mat, bool isRecorder = false)
    {

      // Code Type
      if (isRecorder)
      {
        Ur.BeginOperation(UrOperation.GetName(TaskIdent.Geometry, "Add material"));
      }
      int ret = Materials.AddData(mat, false);
      // new Guid throws FormatException if the catalog returns a string that is not a Guid, and by
      // this point the material has already been added.
      Guid materialGuid = new Guid(DRDMaterialCatalog.GetMaterialGuid(mat.Code, mat.MaterialType));
      Service.GetLibItem(materialGuid, delegate (LibItemData lib)
      {
        AddNewDRDMaterialData(lib, ret, mat.Code, mat.MaterialType);
      });
      if (isRecorder)
      {
        Ur.EndOperation(false, null);
      }
      return ret;
    }

    /// <summary>
    /// Builds a DRDMaterialData that refers to exactly one material id and gets its name prefix
    /// from the material type. Any type other than concrete, rebars, steel or tendon throws
    /// NotSupportedException before anything is added. The numeric suffix counts all existing
    /// DRDMaterialData entries, whatever their type. For example, with one concrete and one rebar
    /// entry already present, a new steel entry gets suffix 3. The method returns the id assigned
    /// by DRDMaterialData.Add.
    /// </summary>
    private int AddNewDRDMaterialData(LibItemData drdMaterialLibData, int materialId, CodeType code, MaterialType matType)
    {
      DRDMaterialDataWr drdMaterialDataWr = new DRDMaterialDataWr(null);
      string materialName = string.Empty;
      switch (matType)
      {
        case MaterialType.Concrete:
          materialName = OutlineTree.QuotePlugin(13637);
          break;

        case MaterialType.Rebars:
          materialName = OutlineTree.QuotePlugin(13643);
          break;

        case MaterialType.Steel:
          materialName = OutlineTree.QuotePlugin(13640);
          break;

        case MaterialType.Tendon:
          materialName = OutlineTree.QuotePlugin(13646);
          break;

        default:
          throw new NotSupportedException(OutlineTree.QuotePlugin(13649));
      }

      DRDMaterialData drdMaterialData = new DRDMaterialData();
      List<int> materialRefs = new List<int>();
      materialRefs.Add(materialId);
      drdMaterialData.MaterialIds = materialRefs;
      drdMaterialData.MaterialGuid = new Guid(DRDMaterialCatalog.GetMaterialGuid(code, matType));
      // Name is the material type name followed by the next number.
      drdMaterialData.Name = string.Format("{0}{1}", materialName, DRDMaterialData.Count + 1);
      // A null library item leaves LibData at whatever a new DRDMaterialData holds, so the entry
      // is still created when Service finds nothing.
      if (drdMaterialLibData != null)
      {
        drdMaterialData.LibData = drdMaterialLibData;
      }

      drdMaterialDataWr.InitData(drdMaterialData, 0);
      return DRDMaterialData.Add(drdMaterialDataWr);
    }

    /// <summary>
    /// Creates one geometry item, either as a copy of src or from scratch, and adds it inside its
    /// own operation. Replace removes every "Command " occurrence, so "Command Wall" gives the
    /// operation name "Created Wall". new Guid throws FormatException on a malformed idCommand. The
    /// id from Geometry.Add is returned even if the confirmation callback passes false.
    /// </summary>
    internal int AddGeometryCommand(GeomWr src, string idCommand, string commandName, MaterialType checkMaterialType, LibItemData defaultData = null)
    {
      commandName = commandName.Replace("Command ", string.Empty);
      string operationName = UrOperation.GetName(TaskIdent.Geometry, string.Concat("Created ", commandName));
      Ur.BeginOperation(operationName);
      string parent = string.Empty;
      GeomData data;
      if (src != null)
      {
        // The source name is kept so that NameForNewGeometryCommand can number the copy after it,
        // for example "Beam2" becomes "Beam3".
        parent = src.Name;
        data = src.CloneData();
        if (data.LibData != null)
        {
          if (data.LibData.Parent != null)
          {
            data.LibData.Parent = null;
          }
        }
      }
      else
      {
        data = new GeomData();
      }

      data.CommandGuid = new Guid(idCommand);
      // Library data supplied by the caller replaces any library data cloned from src.
      if (defaultData != null)
      {
        data.LibData = defaultData;
      }

      // The required material is added before the geometry item, inside the same operation.
      // MaterialType.All skips the check entirely.
      if (checkMaterialType != MaterialType.All)
      {
        if (!Materials.Values.Any(m => m.MaterialType == checkMaterialType))
        {
          AddMaterial(GetDefaultMaterial(checkMaterialType));
        }
      }

      // The name is computed before Geometry.Add, so the new item is not yet among the names and
      // counts it is compared with.
      data.Name = NameForNewGeometryCommand(data.CommandGuid, commandName, parent);
      GeomWr opCommandWr = new GeomWr(null);
      opCommandWr.InitData(data, 0);
      int ret = Geometry.Add(opCommandWr);
      // The operation is ended only when the callback passes true. If any member-1D beam exists by
      // then, UpdateInternalForcesOnBeams runs as a separate operation of its own.
      Ur.ConfirmOperation(operationName, delegate (bool canSave)
      {
        if (canSave)
        {
          Ur.EndOperation(false, null);
          if (Geometry.Values.Any(g => g.CommandGuid == DRDesignCmdTypes.CreateMember1DCommandGuid))
          {
            UpdateInternalForcesOnBeams();
          }
        }
      });
      return ret;
    }

    /// <summary>
    /// When a source name is given, it is incremented against the names of items with the same
    /// command Guid. When that gives null, because no such items exist, the name falls back to a
    /// count. For the count, i starts at 1 and rises once per existing item of that command, so
    /// with two walls the number appended is 3. The text before the number is Item1 of
    /// GetNamePictNewItem, which throws for command Guids it does not list.
    /// </summary>
    private string NameForNewGeometryCommand(Guid id, string commandName, string srcName)
    {
      if (!string.IsNullOrEmpty(srcName))
      {
        List<string> geomList = Geometry.Values.Where(c => c.CommandGuid == id).Select(c => c.Name).ToList();
        string name = GetNewItemName(geomList, srcName);
        if (!string.IsNullOrEmpty(name))
        {
          return name;
        }
      }

      int i = 1;
      foreach (GeomWr geo in Geometry.Values)
      {
        if (geo.CommandGuid == id)
        {
          i++;
        }
      }

      return GetNamePictNewItem(id, commandName).Item1 + i.ToString();
    }

    /// <summary>
    /// This is the same check that AddGeometryCommand does inline. It opens no operation of its
    /// own, because AddMaterial is called with isRecorder false.
    /// </summary>
    internal void CheckMaterial(MaterialType matType)
    {
      if (!Materials.Values.Any(m => m.MaterialType == matType))
      {
        AddMaterial(GetDefaultMaterial(matType));
      }
    }

    /// <summary>
    /// Works like AddGeometryCommand, but for reinforcements: the new data is always set Enabled.
    /// The material check runs after naming and before Add. The return value is the Reinforcements
    /// id, returned whatever the confirmation callback receives.
    /// </summary>
    internal int AddReinforcementCommand(ReinforWr src, string idCommand, string commandName, LibItemData defaultData = null)
    {
      commandName = commandName.Replace("Command ", string.Empty);
      string operationName = UrOperation.GetName(TaskIdent.Reinforcement, string.Concat("Created ", commandName));
      Ur.BeginOperation(operationName);
      string parent = string.Empty;
      ReinforData data;
      if (src != null)
      {
        data = src.CloneData();
        if (data.LibData != null && data.LibData.Parent != null)
        {
          data.LibData.Parent = null;
        }

        parent = src.Name;
      }
      else
      {
        data = new ReinforData();
      }

      data.CommandGuid = new Guid(idCommand);
      data.Enabled = true;
      if (defaultData != null)
      {
        data.LibData = defaultData;
      }

      data.Name = NameForNewReinforcementCommand(data.CommandGuid, commandName, parent);

      // Check if exist some material.
      if (data.CommandGuid == DRDesignCmdTypes.CreatePrestressingTendonCommandGuid)
      {
        if (!Materials.Values.Any(m => m.MaterialType == MaterialType.Tendon))
        {
          AddMaterial(GetDefaultMaterial(MaterialType.Tendon));
        }
      }
      else
      {
        if (!Materials.Values.Any(m => m.MaterialType == MaterialType.Rebars))
        {
          AddMaterial(GetDefaultMaterial(MaterialType.Rebars));
        }
      }
      ReinforWr opCommandWr = new ReinforWr(null);
      opCommandWr.InitData(data, 0);
      int ret = Reinforcements.Add(opCommandWr);

      // No follow-up update runs here, unlike geometry and load creation. The operation is only
      // ended when the callback passes true.
      Ur.ConfirmOperation(operationName, delegate (bool canSave)
      {
        if (canSave)
        {
          Ur.EndOperation(false, null);
        }
      });
      return ret;
    }

    /// <summary>
    /// Numbers a new reinforcement name after srcName. Inclined bars come in two variants, told
    /// apart by whether their "Bar-" command parameter ends in "l". Only existing bars of the
    /// variant named in commandName are compared, so each variant counts up separately. That
    /// comparison costs one Service call per existing inclined bar. The count fallback counts every
    /// reinforcement with the same command Guid, whichever variant it is.
    /// </summary>
    private string NameForNewReinforcementCommand(Guid id, string commandName, string srcName)
    {
      if (!string.IsNullOrEmpty(srcName))
      {
        IList<string> reinfList = new List<string>();
        if (id == DRDesignCmdTypes.CreateInclinedReinfBarCommandGuid)
        {
          foreach (var reinf in Reinforcements.Values.Where(c => c.CommandGuid == id))
          {
            string param = GetCommandParameter(DRDesignCmdTypes.CreateInclinedReinfBarCommandGuid, reinf.Id, "Bar-");
            if (commandName.Contains("Bar-l") ? param.EndsWith("l") : !param.EndsWith("l"))
            {
              reinfList.Add(reinf.Name);
            }
          }
        }
        else
        {
          reinfList = Reinforcements.Values.Where(c => c.CommandGuid == id).Select(c => c.Name).ToList();
        }

        string name = GetNewItemName(reinfList, srcName);
        if (!string.IsNullOrEmpty(name))
        {
          return name;
        }
      }

      int i = 1;
      foreach (ReinforWr reinf in Reinforcements.Values)
      {
        if (reinf.CommandGuid == id)
        {
          i++;
        }
      }

      return GetNamePictNewItem(id, commandName).Item1 + i.ToString();
    }

    /// <summary>
    /// Returns string.Empty unless the Service callback has set a value before the call returns.
    /// The captured local is the only way the callback's result gets out.
    /// </summary>
    internal string GetCommandParameter(Guid commandGuid, int operationId, string param)
    {
      string value = string.Empty;
      Service.GetCommandParameter(commandGuid, operationId, param, delegate (string res)
      {
        value = res;
      });
      return value;
    }

    /// <summary>
    /// Defaults to true, so a Service result of zero or less, or no callback at all, allows the
    /// change. A positive result is passed to ConfirmDataChange, whose answer decides; the
    /// isWarning value it sets is not used here.
    /// </summary>
    public bool CanUpdateDataFrameJoint(LibItemData oldData, LibItemData newData)
    {
      bool canUpdate = true;
      Service.CheckFrameJointChange(oldData, newData, delegate (int res)
      {
        if (res > 0)
        {
          bool isWarning = false;
          canUpdate = ConfirmDataChange(res, true, ref isWarning);
        }
      });
      return canUpdate;
    }

    /// <summary>
    /// Asks Service, one callback inside the next, for three lists: the beams affected by removing
    /// operationId, the reinforcements on those beams, and the calc cases on them. Each inner call
    /// receives the beam list d. If all three lists are null or empty, deletion is allowed without
    /// a prompt. Otherwise a message is built from the names found, and the user's answer in a
    /// message box sets the result. The locals are read after the outer Service call returns, so
    /// only callbacks that have already run affect the returned values.
    /// </summary>
    internal bool CanDeleteBeam(int operationId, bool checkSameType, ref bool canReconnectIntForces)
    {
      bool canDeleteBeam = false;
      bool canReconnectIntForcesLocal = false;
      Service.GetBeamsToDelete(operationId, checkSameType, delegate (List<IntParam> d)
      {
        Service.GetReinforcementsOfBeams(operationId, d, delegate (List<IntParam> r)
        {
          Service.GetCalcCasesOfBeams(operationId, d, delegate (List<IntParam> cc)
          {
            ideaLogger.LogDebug("UpdateBeamAssignment ");
            // This is true as soon as any of the three lists has at least one entry. A list that
            // is non-empty but whose ids match no wrapper still leads to a prompt, just with fewer
            // names.
            if ((d != null && d.Count > 0) || (r != null && r.Count > 0) || (cc != null && cc.Count > 0))
            {
              string msg = string.Empty;
              if (d != null)
              {
                foreach (var item in d)
                {
                  var geom = Geometry.Values.FirstOrDefault(g => g.Id == item.Value);
                  if (geom != null)
                  {
                    ideaLogger.LogDebug("Not removed beam: " + (string.IsNullOrEmpty(geom.Name) ? " id=" : " name="));
                    // Names are joined with single spaces: beams "B1" and "B2" give "B1 B2". Ids
                    // with no matching geometry are left out.
                    msg = string.IsNullOrEmpty(msg) ? geom.Name : string.Format("{0} {1}", msg, geom.Name);
                  }
                }
              }

              // This records whether any affected beam was found by name. It later chooses between
              // the two message texts when no support reconnection is offered.
              bool fromService = !string.IsNullOrEmpty(msg);
              bool cancelInternalForcesReconnect = false;
              if (r != null)
              {
                string msgInt = string.Empty;
                foreach (var item in r)
                {
                  ReinforWr reinf = Reinforcements.Values.FirstOrDefault(g => g.Id == item.Value);
                  if (reinf != null)
                  {
                    ideaLogger.LogDebug("Not removed beam of internal forces: " + (string.IsNullOrEmpty(reinf.Name) ? " id=" : " name="));
                    msgInt = string.IsNullOrEmpty(msgInt) ? reinf.Name : string.Format("{0} {1}", msgInt, reinf.Name);
                  }
                }

                if (!string.IsNullOrEmpty(msgInt))
                {
                  ideaLogger.LogDebug("ReadBeamAssignment beam of internal forces can not be removed");
                  // Reinforcement names are combined with the beam names through a format string
                  // from OutlineTree.QuotePlugin that takes the beam names, a newline and the
                  // reinforcement names. When there are no beam names, the reinforcement names
                  // stand alone.
                  msg = string.IsNullOrEmpty(msg) ? msgInt : string.Format(OutlineTree.QuotePlugin(84880), msg, Environment.NewLine, msgInt);
                  cancelInternalForcesReconnect = true;
                }
              }

              string messageForInternalForcesReconnect = string.Empty;
              // A value of -1 means that no support needs reconnecting. It stays -1 unless calc
              // cases were reported and Service returned a support id.
              int intForcesReconnectSupportId = -1;
              if (cc != null)
              {
                if (cc.Count > 0)
                {
                  // read id of support which will be removed / must be removed
                  intForcesReconnectSupportId = GetSupportToReconnectIntForces(operationId, d);

                  // Only calc cases that still exist in Loads contribute their names. The support
                  // lookup above runs as soon as the list is non-empty, even if none of its ids
                  // match.
                  foreach (var calcCase in cc)
                  {
                    var loadEffect = Loads.Values.FirstOrDefault(g => g.Id == calcCase.Value);
                    if (loadEffect != null)
                    {
                      ideaLogger.LogDebug("ReadBeamAssignment internal forces can not be removed " + (string.IsNullOrEmpty(loadEffect.Name) ? " id=" : " name="));
                      messageForInternalForcesReconnect = string.IsNullOrEmpty(messageForInternalForcesReconnect) ? loadEffect.Name : string.Format("{0} {1}", messageForInternalForcesReconnect, loadEffect.Name);
                    }
                  }

                  if (!string.IsNullOrEmpty(messageForInternalForcesReconnect))
                  {
                    ideaLogger.LogDebug("ReadBeamAssignment request for reconnect of internal forces");
                    string messageLoadEffect = string.Format(OutlineTree.QuotePlugin(69500), "These load effects are assigned to the internal forces, which supports after reconnection:", messageForInternalForcesReconnect);
                    msg = string.IsNullOrEmpty(msg) ? messageLoadEffect : string.Format("{0} {1}", msg, messageLoadEffect);
                  }
                }
              }

              // When a support would be removed, this branch alone decides the result and returns.
              // Its message lists only the support, using the support's name or its id if the name
              // is missing, and the msg text built above is not shown.
              if (intForcesReconnectSupportId > 0)
              {
                ideaLogger.LogDebug("ReadBeamAssignment intForcesReconnectSupportId > 0 " + (string.IsNullOrEmpty(messageForInternalForcesReconnect) ? "YES" : "NO"));

                var suppGeom = Geometry.Values.FirstOrDefault(g => g.Id == intForcesReconnectSupportId);
                ideaLogger.LogDebug("ReadBeamAssignment intForcesReconnectSupportId > 0 " + (suppGeom == null ? "is null with id: " : "with id: "));
                string supportName = (suppGeom == null || string.IsNullOrEmpty(suppGeom.Name)) ? intForcesReconnectSupportId.ToString() : suppGeom.Name;

                string messageSupp = string.Format("These supports will be removed:\n{0}", supportName);

                // Any non-null answer allows the deletion, and the answer's value becomes the
                // reconnect flag. A null answer leaves both flags false.
                IdeaMessageBox.Show("Delete beam?", messageSupp, MessageDesign.YesNoCancel, delegate (bool? ret)
                {
                  if (ret.HasValue)
                  {
                    canDeleteBeam = true;
                    canReconnectIntForcesLocal = ret.Value;
                  }
                });
                return;
              }

              ideaLogger.LogDebug("UpdateBeamAssignment intForcesReconnectSupportId > 0 is FALSE." + (msg == null ? "message is null " : ""));
              // When a beam name was found, a fixed question is followed by the collected names.
              // When none was found, the reinforcement text replaces it if reinforcements were
              // found, and otherwise a different question is followed by the load effect names.
              string message = "Remove the beam outstanding supports or loads (load effects) assigned to them?" + msg;
              if (!fromService)
              {
                ideaLogger.LogDebug("UpdateBeamAssignment messageForInternalForcesReconnect.Any() is FALSE " + (string.IsNullOrEmpty(messageForInternalForcesReconnect) ? "YES" : "NO"));
                message = cancelInternalForcesReconnect ? msg : "Remove the beam outstanding supports or internal forces assigned to them?" + messageForInternalForcesReconnect;
              }

              // Here only a true answer allows the deletion; false and null both keep the beam.
              IdeaMessageBox.Show("Delete beam?", message, MessageDesign.YesNoCancel, delegate (bool? ret)
              {
                if (ret.HasValue && ret.Value)
                {
                  canDeleteBeam = true;
                }
              });
              return;
            }

            // Nothing depends on the beam, so deletion is allowed and the reconnect flag stays
            // false.
            canDeleteBeam = true;
          });
        });
      });
      // C# does not allow a ref parameter to be used inside an anonymous method, so the callbacks
      // write to a local that is copied out here.
      canReconnectIntForces = canReconnectIntForcesLocal;
      return canDeleteBeam;
    }

    /// <summary>
    /// Returns -1 when the callback does not run or passes null; otherwise it returns the support
    /// id from Service.
    /// </summary>
    private int GetSupportToReconnectIntForces(int checkedItemId, List<IntParam> nextCheckedItemIds)
    {
      int intForcesSupportId = -1;
      Service.GetSupportToReconnectIntForces(checkedItemId, nextCheckedItemIds, delegate (IntParam cc)
      {
        if (cc != null)
        {
          intForcesSupportId = cc.Value;
        }
      });
      return intForcesSupportId;
    }

    /// <summary>
    /// Generate a new name at this moment with int incrementing
    /// </summary>
    private string GetNewItemName(IList<string> existNames, string inputName)
    {
      // Null tells the callers that there is nothing to number against, so they fall back to the
      // count-based name.
      if (existNames == null || existNames.Count == 0)
      {
        return null;
      }

      // only for names with int
      int i = 0;
      string newName = string.Empty;
      string numberName = string.Empty;
      int insIndex = 0;
      // The loop walks back from the last character and collects trailing digits in reverse order,
      // stopping at the first non-digit. It does not go below index 1, so at least one leading
      // character always stays in the prefix.
      for (insIndex = inputName.Length - 1; insIndex > 0; insIndex--)
      {
        char charValue = inputName[insIndex];
        if (!char.IsDigit(charValue))
        {
          break;
        }
        else
        {
          numberName = numberName + charValue.ToString();
        }
      }

      // The digits were collected last-first, so "Beam12" yields "21" and is reversed here to
      // "12".
      StringBuilder reverseNumber = new StringBuilder();
      foreach (char item in numberName.Reverse())
      {
        StringBuilder tmp = reverseNumber.Append(item);
      }

      // Any trailing number is parsed, so "Beam7" gives "Beam8" when that is free, and "Beam12"
      // gives "Beam13".
      if (reverseNumber.Length > 0)
      {
        // A name without trailing digits leaves i at 0, so "Wall" gives "Wall1", or "Wall2" if
        // "Wall1" is taken. A digit run too long for int makes TryParse fail and set i to 0, so
        // numbering starts again at 1.
        var x = int.TryParse(reverseNumber.ToString(), out i);
      }

      // The prefix runs up to and including the last non-digit found: for "Beam12" insIndex stops
      // at 3 and the prefix is "Beam".
      string prefix = inputName.Substring(0, insIndex + 1);
      // The loop always increments at least once, so the result never repeats the input's own
      // number. It keeps going past any name already in the list.
      do
      {
        i++;
        newName = prefix + i.ToString();
      }
      while (existNames.Any(x => x == newName));

      return newName;
    }

    /// <summary>
    /// Creates a load case, either as a copy of pattern or new, always with the load-case command
    /// Guid. The name is numbered after the name of the last existing load case, so a last case
    /// "LC3" gives "LC4". With no load case yet, it falls back to a count. When copying, the
    /// pattern's load impulses and internal forces are duplicated and attached to the new case.
    /// After a confirmed end, internal forces on beams are updated.
    /// </summary>
    internal int AddLoad(CalcCaseDataWr pattern, LibItemData defaultData = null)
    {
      string operationName = UrOperation.GetName(TaskIdent.Loads, "Created load");
      Ur.BeginOperation(operationName);
      CalcCaseData newData = null;
      if (pattern != null)
      {
        newData = pattern.CloneData();
        if (newData.LibData != null)
        {
          if (newData.LibData.Parent != null)
          {
            newData.LibData.Parent = null;
          }
        }
      }
      else
      {
        newData = new CalcCaseData();
      }

      newData.CommandGuid = DRDesignCmdTypes.CreateLoadCaseCommandGuid;
      if (defaultData != null)
      {
        newData.LibData = defaultData;
      }

      if (defaultData != null)
      {
        newData.LibData = defaultData;
      }

      // LastOrDefault returns the most recently listed load case with this Guid. Combinations have
      // a different Guid and are ignored here.
      string lastParentId = Loads.Values.Any(l => l.CommandGuid == newData.CommandGuid) ? Loads.Values.LastOrDefault(l => l.CommandGuid == newData.CommandGuid).Name : null;
      newData.Name = NameForCalcCaseCommand(newData.CommandGuid, string.Empty, lastParentId);
      CalcCaseDataWr opCommandWr = new CalcCaseDataWr(null);
      opCommandWr.InitData(newData, 0);
      int ret = Loads.Add(opCommandWr);
      if (pattern != null)
      {
        // The copies below call UpdateItem with calcCase.Id, so the wrapper must carry the id that
        // Loads.Add assigned before they run.
        opCommandWr.Id = ret;

        // copy load impulses.
        foreach (var sldLoad in LoadImpulses.Values.Where(i => pattern.LoadImpulseIds.Contains(i.Id)))
        {
          // Each copy keeps its source's command Guid. AddLoadImpulse opens no operation of its
          // own here, because it only begins one when Ur.IsInOperation is false.
          int crossLoadId = AddLoadImpulse(sldLoad, opCommandWr, sldLoad.CommandGuid.ToString());
        }

        // copy internal forces
        foreach (var intf in Forces.Values.Where(i => pattern.InternalForcesIds.Contains(i.Id)))
        {
          // AddInternalForce returns 0 without adding anything when no member-1D beam exists, so
          // forces are copied only while a beam is present.
          AddInternalForce(intf, opCommandWr, intf.CommandGuid.ToString());
        }
      }

      Ur.ConfirmOperation(operationName, delegate (bool canSave)
      {
        if (canSave)
        {
          Ur.EndOperation(false, null);
          UpdateInternalForcesOnBeams();
        }
      });
      return ret;
    }

    /// <summary>
    /// Works like the geometry naming, but over Loads. An empty commandName is passed in, so the
    /// fallback prefix comes from the load-case or combination entry of GetNamePictNewItem.
    /// </summary>
    private string NameForCalcCaseCommand(Guid id, string commandName, string srcName)
    {
      if (!string.IsNullOrEmpty(srcName))
      {
        List<string> loadsList = Loads.Values.Where(c => c.CommandGuid == id).Select(c => c.Name).ToList();
        string name = GetNewItemName(loadsList, srcName);
        if (!string.IsNullOrEmpty(name))
        {
          return name;
        }
      }

      int i = 1;
      foreach (CalcCaseDataWr op in Loads.Values)
      {
        if (op.CommandGuid == id)
        {
          i++;
        }
      }

      return GetNamePictNewItem(id, commandName).Item1 + i.ToString();
    }

    /// <summary>
    /// Creates a combination with the combination command Guid. The operation is begun and ended
    /// here only when none is open yet. Unlike AddLoad, it copies no impulses or forces from
    /// pattern and triggers no beam update.
    /// </summary>
    internal int AddCombination(CalcCaseDataWr pattern, LibItemData defaultData = null)
    {
      bool startedOperation = false;
      string operationName = string.Empty;
      if (!Ur.IsInOperation)
      {
        operationName = UrOperation.GetName(TaskIdent.Loads, OutlineTree.QuotePlugin(37872));
        Ur.BeginOperation(operationName);
        startedOperation = true;
      }

      CalcCaseData newData = null;
      if (pattern != null)
      {
        newData = pattern.CloneData();
        if (newData.LibData != null)
        {
          if (newData.LibData.Parent != null)
          {
            newData.LibData.Parent = null;
          }
        }
      }
      else
      {
        newData = new CalcCaseData();
      }

      newData.CommandGuid = DRDesignCmdTypes.CreateCombinationCommandGuid;
      if (defaultData != null)
      {
        newData.LibData = defaultData;
      }

      // Combinations are numbered after the last existing combination's name, separately from load
      // cases.
      string lastParentId = Loads.Values.Any(l => l.CommandGuid == newData.CommandGuid) ? Loads.Values.LastOrDefault(l => l.CommandGuid == newData.CommandGuid).Name : null;
      newData.Name = NameForCalcCaseCommand(newData.CommandGuid, string.Empty, lastParentId);
      CalcCaseDataWr opCommandWr = new CalcCaseDataWr(null);
      opCommandWr.InitData(newData, 0);
      int ret = Loads.Add(opCommandWr);
      if (startedOperation)
      {
        Ur.ConfirmOperation(operationName, delegate (bool canSave)
        {
          if (canSave)
          {
            Ur.EndOperation(false, null);
          }
        });
      }

      return ret;
    }

    /// <summary>
    /// Removes the calc case when more than one exists in Loads, counting combinations too. The
    /// last remaining entry is never removed: its internal forces are zeroed, and it is renamed and
    /// reset instead. This way Loads never becomes empty through this method.
    /// </summary>
    internal void DeleteLoad(CalcCaseDataWr loadEffect)
    {
      bool startedOperation = false;
      string operationName = string.Empty;
      if (!Ur.IsInOperation)
      {
        operationName = UrOperation.GetName(TaskIdent.Loads, OutlineTree.QuotePlugin(37901));
        Ur.BeginOperation(operationName);
        startedOperation = true;
      }

      if (Loads.Count > 1)
      {
        Loads.Remove(loadEffect);
      }
      else
      {
        // Only the force values are zeroed; the forces stay linked to the case and keep their beam
        // and position.
        foreach (var item in loadEffect.InternalForcesIds)
        {
          ZeroInternalForce(item);
        }

        loadEffect.Name = "Original load";
        loadEffect.ResetToDefault();
      }

      if (startedOperation)
      {
        Ur.ConfirmOperation(operationName, delegate (bool canSave)
        {
          if (canSave)
          {
            Ur.EndOperation(false, null);
          }
        });
      }
    }

    /// <summary>
    /// Returns 0 without change when calcCase is null or when no member-1D beam exists. The
    /// operation is started here only if none is open. The new force keeps the pattern's beam only
    /// if that beam still exists; otherwise it is put on the first beam. For example, BeamId 0, or
    /// the id of a deleted beam, moves it to that first beam.
    /// </summary>
    internal int AddInternalForce(InternalForcesDataWr pattern, CalcCaseDataWr calcCase, string idCommand)
    {
      if (calcCase == null)
      {
        return 0;
      }

      GeomWr beam = Geometry.Values.FirstOrDefault(g => g.CommandGuid == DRDesignCmdTypes.CreateMember1DCommandGuid);
      if (beam == null)
      {
        return 0;
      }

      bool startedOperation = false;
      string operationName = string.Empty;
      if (!Ur.IsInOperation)
      {
        operationName = UrOperation.GetName(TaskIdent.Loads, OutlineTree.QuotePlugin(37929));
        Ur.BeginOperation(operationName);
        startedOperation = true;
      }

      InternalForcesData newData = null;
      if (pattern != null)
      {
        newData = pattern.CloneData();
      }
      else
      {
        newData = new InternalForcesData();
      }

      newData.CommandGuid = new Guid(idCommand);
      if (newData.BeamId < 1 || !Geometry.Values.Any(g => g.CommandGuid == DRDesignCmdTypes.CreateMember1DCommandGuid && g.Id == newData.BeamId))
      {
        newData.BeamId = beam.Id;
      }

      InternalForcesDataWr opCommandWr = new InternalForcesDataWr(null);
      opCommandWr.InitData(newData, 0);
      int ret = Forces.Add(opCommandWr);
      // The new id is linked to the calc case only once. UpdateItem is then called on the
      // collection resolved under the same name that Loads was built with, so the change to the
      // case is published.
      if (!calcCase.InternalForcesIds.Any(i => i == ret))
      {
        IDiWrapperCollection loads = Container.Resolve<IDiWrapperCollection>(OutlineTree.QuotePlugin(18365));
        calcCase.AddInternalForces(ret);
        loads.UpdateItem(calcCase.Id);
      }

      if (startedOperation)
      {
        Ur.ConfirmOperation(operationName, delegate (bool canSave)
        {
          if (canSave)
          {
            Ur.EndOperation(false, null);
          }
        });
      }

      return ret;
    }

    /// <summary>
    /// Inserts a copy of pattern's values just before the other forces of the calc case, by
    /// shifting values down rather than moving ids. A null pattern falls back to AddInternalForce.
    /// The null calc case and missing beam checks return 0 before any operation begins.
    /// </summary>
    internal int InsertInternalForces(InternalForcesDataWr pattern, CalcCaseDataWr calcCase, string idCommand)
    {
      if (pattern == null)
      {
        return AddInternalForce(pattern, calcCase, idCommand);
      }

      if (calcCase == null)
      {
        return 0;
      }

      if (Geometry.Values.FirstOrDefault(g => g.CommandGuid == DRDesignCmdTypes.CreateMember1DCommandGuid) == null)
      {
        return 0;
      }

      IDiWrapperCollection forces = Container.Resolve<IDiWrapperCollection>(OutlineTree.QuotePlugin(18413));
      string operationName = UrOperation.GetName(TaskIdent.Loads, OutlineTree.QuotePlugin(37962));
      Ur.BeginOperation(operationName);
      InternalForcesDataWr source = Forces.Values.FirstOrDefault(i => i.Id == pattern.Id);
      // The ids are picked numerically, as those not smaller than pattern.Id, and not by their
      // position in the list. The query is lazy, so every Count and ElementAt call below runs it
      // again.
      IEnumerable<int> followingIds = calcCase.InternalForcesIds.Where(i => i >= pattern.Id);
      if (followingIds != null)
      {
        // Take the ids [3, 5, 8] holding A, B and C, with pattern 3. Source becomes a copy of C,
        // then 8 takes B and 5 takes A. The copy of C is then appended, giving A, A, B, C. With
        // only one following id, source stays pattern's own wrapper, or null if pattern is not in
        // Forces, which makes AddInternalForce start from defaults.
        if (followingIds.Count() > 1)
        {
          int lastId = followingIds.LastOrDefault();
          source = Forces.Values.FirstOrDefault(i => i.Id == lastId);
          InternalForcesData lastData = source.CloneData();
          source = new InternalForcesDataWr(null);
          source.InitData(lastData, 0);
          for (int index = followingIds.Count() - 1; index > 0; index--)
          {
            int toObjectId = followingIds.ElementAt(index);
            int fromObjectId = followingIds.ElementAt(index - 1);
            InternalForcesDataWr toForces = Forces.Values.FirstOrDefault(i => i.Id == toObjectId);
            InternalForcesDataWr fromForces = Forces.Values.FirstOrDefault(i => i.Id == fromObjectId);
            if (toForces != null && fromForces != null)
            {
              // Every beam assignment and force component, plus X, is copied, so the receiving
              // entry fully takes its predecessor's place.
              toForces.BeamId = fromForces.BeamId;
              toForces.NBeam = fromForces.NBeam;
              toForces.TBeam = fromForces.TBeam;
              toForces.MzBeam = fromForces.MzBeam;
              toForces.MypBeam = fromForces.MypBeam;
              toForces.MzpBeam = fromForces.MzpBeam;
              toForces.VzBeam = fromForces.VzBeam;
              toForces.X = fromForces.X;
              forces.UpdateItem(toForces.Id);
            }
          }
        }
      }

      // AddInternalForce sees the operation opened above and so does not open its own. It appends
      // the saved last values and links the new id to the calc case.
      int ret = AddInternalForce(source, calcCase, idCommand);
      Ur.ConfirmOperation(operationName, delegate (bool canSave)
      {
        if (canSave)
        {
          Ur.EndOperation(false, null);
        }
      });
      return ret;
    }

    /// <summary>
    /// Adds a load impulse to calcCase and links its id there, returning 0 without change when
    /// calcCase is null. It begins and ends an operation only when none is open. A copy is numbered
    /// after the pattern's name; otherwise the name comes from the count.
    /// </summary>
    internal int AddLoadImpulse(LoadImpulseDataWr pattern, CalcCaseDataWr calcCase, string idCommand, LibItemData defaultData = null)
    {
      if (calcCase == null)
      {
        return 0;
      }

      bool startedOperation = false;
      string operationName = string.Empty;
      if (!Ur.IsInOperation)
      {
        operationName = UrOperation.GetName(TaskIdent.Loads, OutlineTree.QuotePlugin(38003));
        Ur.BeginOperation(operationName);
        startedOperation = true;
      }

      string parent = string.Empty;
      LoadImpulseData data = null;
      if (pattern != null)
      {
        parent = pattern.Name;
        data = pattern.CloneData();
        if (data.LibData != null)
        {
          if (data.LibData.Parent != null)
          {
            data.LibData.Parent = null;
          }
        }
      }
      else
      {
        data = new LoadImpulseData();
      }

      data.CommandGuid = new Guid(idCommand);
      if (defaultData != null)
      {
        data.LibData = defaultData;
      }

      data.Name = NameForNewLoadsCommand(data.CommandGuid, string.Empty, parent);
      LoadImpulseDataWr opCommandWr = new LoadImpulseDataWr(null);
      opCommandWr.InitData(data, 0);
      int ret = LoadImpulses.Add(opCommandWr);
      // The same id is never linked twice. UpdateItem on the resolved collection publishes the
      // changed calc case.
      if (!calcCase.LoadImpulseIds.Any(i => i == ret))
      {
        IDiWrapperCollection loads = Container.Resolve<IDiWrapperCollection>(OutlineTree.QuotePlugin(18365));
        calcCase.AddLoadImpulse(ret);
        loads.UpdateItem(calcCase.Id);
      }

      if (startedOperation)
      {
        Ur.ConfirmOperation(operationName, delegate (bool canSave)
        {
          if (canSave)
          {
            Ur.EndOperation(false, null);
          }
        });
      }

      return ret;
    }

    /// <summary>
    /// The fallback counts existing impulses with this command Guid from 0 and then adds 1, which
    /// gives the same number as the other naming methods: two point loads give 3.
    /// </summary>
    private string NameForNewLoadsCommand(Guid id, string commandName, string srcName)
    {
      if (!string.IsNullOrEmpty(srcName))
      {
        List<string> loadsList = LoadImpulses.Values.Where(c => c.CommandGuid == id).Select(c => c.Name).ToList();
        string name = GetNewItemName(loadsList, srcName);
        if (!string.IsNullOrEmpty(name))
        {
          return name;
        }
      }

      int i = 0;
      foreach (LoadImpulseDataWr op in LoadImpulses.Values)
      {
        if (op.CommandGuid == id)
        {
          i++;
        }
      }

      return GetNamePictNewItem(id, commandName).Item1 + (i + 1).ToString();
    }

    /// <summary>
    /// Whether a member-1D beam exists is read before the removal, so removing the last beam still
    /// triggers the beam update. The update runs only after a confirmed end. canReconnectIntForces
    /// only changes the operation name here.
    /// </summary>
    internal void DeleteBeam(GeomWr bm, bool canReconnectIntForces)
    {
      bool updateInternalForces = Geometry.Values.Any(g => g.CommandGuid == DRDesignCmdTypes.CreateMember1DCommandGuid);
      string name = canReconnectIntForces ? ") Delete beam(s) and reconnect the internal forces" : "Delete beam(s)";
      string operationName = UrOperation.GetName(TaskIdent.Geometry, name);
      Ur.BeginOperation(operationName);
      bool ret = Geometry.Remove(bm);
      Ur.ConfirmOperation(operationName, delegate (bool canSave)
      {
        if (canSave)
        {
          Ur.EndOperation(false, null);
          if (updateInternalForces)
          {
            UpdateInternalForcesOnBeams();
          }
        }
      });
    }

    /// <summary>
    /// Opens an operation and passes it straight to Ur.ConfirmOperation. The callback ends it
    /// whatever flag it receives. ChangeCodeSetup calls this from its own callback.
    /// </summary>
    internal void UpdateMandrelDiameter()
    {
      Ur.BeginOperation(UrOperation.GetName(TaskIdent.Reinforcement, "Update design mandrel diameter"));
      Ur.ConfirmOperation("Design mandrel diamer", delegate (bool cc)
      {
        Ur.EndOperation(false, null);
      });
    }

    /// <summary>
    /// This follows the same begin-and-confirm pattern as UpdateMandrelDiameter. Geometry and load
    /// methods call it after their own operation has ended, so it runs as a separate operation.
    /// </summary>
    internal void UpdateInternalForcesOnBeams()
    {
      Ur.BeginOperation(UrOperation.GetName(TaskIdent.Geometry, "Update internal forces on beam"));
      Ur.ConfirmOperation("Internal forces on beam", delegate (bool cc)
      {
        Ur.EndOperation(false, null);
      });
    }

    /// <summary>
    /// This follows the same begin-and-confirm pattern, with the callback ending the operation
    /// unconditionally.
    /// </summary>
    internal void UpdateInclinatedBar()
    {
      Ur.BeginOperation(UrOperation.GetName(TaskIdent.Geometry, "Update inclinated bar"));
      Ur.ConfirmOperation("Inclinated bar", delegate (bool cc)
      {
        Ur.EndOperation(false, null);
      });
    }

    /// <summary>
    /// The operation is ended directly, with no ConfirmOperation step, so the removal is never put
    /// to a confirmation.
    /// </summary>
    internal void DeleteReinforcementCommand(ReinforWr opCommandWr)
    {
      Ur.BeginOperation(UrOperation.GetName(TaskIdent.Reinforcement, "Delete reinforcement"));
      bool ret = Reinforcements.Remove(opCommandWr);

      Ur.EndOperation(false, null);
    }

    /// <summary>
    /// Removes reinforcements from the end until the collection is empty, all inside one operation.
    /// </summary>
    internal void CleanReinfCommands()
    {
      Ur.BeginOperation(UrOperation.GetName(TaskIdent.Reinforcement, "Removed all reinforcement commands"));
      while (Reinforcements.Count > 0)
      {
        bool ret = Reinforcements.Remove(Reinforcements.Values.Last());
      }

      Ur.EndOperation(false, null);
    }

    /// <summary>
    /// Removes every internal force in the model, not only those of loadEffect, and clears the calc
    /// cases' id lists.
    /// </summary>
    internal void CleanInternalForces(CalcCaseDataWr loadEffect)
    {
      Ur.BeginOperation(UrOperation.GetName(TaskIdent.Loads, "Removed all internal forces"));
      while (Forces.Count > 0)
      {
        bool ret = Forces.Remove(Forces.Values.Last());
      }

      foreach (var calcCase in Loads.Values)
      {
        // The loop works over a ToList snapshot, so removals made through RemoveInternalForces do
        // not change the sequence being enumerated.
        foreach (int item in calcCase.InternalForcesIds.ToList())
        {
          calcCase.RemoveInternalForces(item);
        }

        Loads.UpdateItem(calcCase.Id);
      }

      Ur.EndOperation(false, null);
    }

    /// <summary>
    /// Copies X from the given force to every other force that any calc case lists, where the other
    /// force has the same beam and position type. UpdateItem runs for every visited id except the
    /// source, even when X was left unchanged. An id listed by several calc cases is visited once
    /// per case.
    /// </summary>
    internal void CopyXToAllLoadCases(InternalForcesDataWr internalForcesDataWr)
    {
      Ur.BeginOperation(UrOperation.GetName(TaskIdent.Loads, "Duplicate internal forces to all load cases"));
      foreach (var combination in Loads.Values)
      {
        foreach (var item in combination.InternalForcesIds)
        {
          if (item != internalForcesDataWr.Id)
          {
            InternalForcesDataWr forcesDataWr = Forces[item];
            if (forcesDataWr.BeamId == internalForcesDataWr.BeamId 
              && forcesDataWr.PositionType == internalForcesDataWr.PositionType)
            {
              forcesDataWr.X = internalForcesDataWr.X;
            }

            Forces.UpdateItem(item);
          }
        }
      }

      Ur.EndOperation(false, null);
    }

    /// <summary>
    /// Zeroes the six force components and publishes the change. BeamId, X and position are left as
    /// they were, so the force stays attached where it was.
    /// </summary>
    private void ZeroInternalForce(int item)
    {
      InternalForcesDataWr forcesDataWr = Forces[item];
      forcesDataWr.NBeam = 0;
      forcesDataWr.TBeam = 0;
      forcesDataWr.MzBeam = 0;
      forcesDataWr.MypBeam = 0;
      forcesDataWr.MzpBeam = 0;
      forcesDataWr.VzBeam = 0;

      Forces.UpdateItem(item);
    }

    /// <summary>
    /// Removes calc cases from the end until one is left. That survivor, the first in Loads, gets
    /// the same reset as in DeleteLoad. Loads must hold at least one entry, or First throws
    /// InvalidOperationException.
    /// </summary>
    internal void DeleteAllLoads()
    {
      Ur.BeginOperation(UrOperation.GetName(TaskIdent.Loads, "Removed all calc cases"));
      while (Loads.Count > 1)
      {
        bool ret = Loads.Remove(Loads.Values.Last());
      }

      CalcCaseDataWr loadEffect = Loads.Values.First();
      foreach (var item in loadEffect.InternalForcesIds)
      {
        ZeroInternalForce(item);
      }

      loadEffect.Name = "Original load";
      loadEffect.ResetToDefault();
      Ur.EndOperation(false, null);
    }

    /// <summary>
    /// Unlinks the force from the calc case before removing it from Forces, so the case never lists
    /// an id that Forces no longer holds. Unlinking only happens when the id is in the case's list.
    /// </summary>
    internal void DeleteInternalForce(InternalForcesDataWr internalForcesDataWr, CalcCaseDataWr calcCase)
    {
      string operationName = UrOperation.GetName(TaskIdent.Loads, "Remove internal forces");
      Ur.BeginOperation(operationName);
      if (calcCase.InternalForcesIds.Any(i => i == internalForcesDataWr.Id))
      {
        IDiWrapperCollection loads = Container.Resolve<IDiWrapperCollection>(OutlineTree.QuotePlugin(18365));
        calcCase.RemoveInternalForces(internalForcesDataWr.Id);
        loads.UpdateItem(calcCase.Id);
      }

      Forces.Remove(internalForcesDataWr);
      Ur.ConfirmOperation(operationName, delegate (bool canSave)
      {
        if (canSave)
        {
          Ur.EndOperation(false, null);
        }
      });
    }

    /// <summary>
    /// Ids with no entry in Forces stay in the calc case's list; only found forces are removed and
    /// unlinked. UpdateItem runs once at the end, after all removals.
    /// </summary>
    internal void DeleteAllInternalForce(CalcCaseDataWr calcCase)
    {
      string operationName = UrOperation.GetName(TaskIdent.Loads, "Removed all internal forces");
      Ur.BeginOperation(operationName);
      foreach (int item in calcCase.InternalForcesIds.ToList())
      {
        var result = Forces.Values.FirstOrDefault(i => i.Id == item);
        if (result != null)
        {
          Forces.Remove(result);
          calcCase.RemoveInternalForces(item);
        }
      }

      Container.Resolve<IDiWrapperCollection>(OutlineTree.QuotePlugin(18365)).UpdateItem(calcCase.Id);
      Ur.ConfirmOperation(operationName, delegate (bool canSave)
      {
        if (canSave)
        {
          Ur.EndOperation(false, null);
        }
      });
    }

    /// <summary>
    /// The impulse is unlinked from the calc case and then removed. Its type is not checked, so the
    /// line and surface variants below do exactly the same.
    /// </summary>
    internal void DeletePointLoadImpulse(LoadImpulseDataWr loadImpulseWr, CalcCaseDataWr calcCase)
    {
      string operationName = UrOperation.GetName(TaskIdent.Loads, "Remove point load(s)");
      Ur.BeginOperation(operationName);
      if (calcCase.LoadImpulseIds.Any(i => i == loadImpulseWr.Id))
      {
        IDiWrapperCollection loads = Container.Resolve<IDiWrapperCollection>(OutlineTree.QuotePlugin(18365));
        calcCase.RemoveLoadImpulse(loadImpulseWr.Id);
        loads.UpdateItem(calcCase.Id);
      }

      bool ret = LoadImpulses.Remove(loadImpulseWr);
      Ur.ConfirmOperation(operationName, delegate (bool canSave)
      {
        if (canSave)
        {
          Ur.EndOperation(false, null);
        }
      });
    }

    /// <summary>
    /// Only impulses with the point-load command Guid are removed and unlinked; line and surface
    /// loads in the same case stay. The list is walked as a ToList snapshot while ids are being
    /// removed from it.
    /// </summary>
    internal void DeleteAllPointLoadImpulse(CalcCaseDataWr calcCase)
    {
      string operationName = UrOperation.GetName(TaskIdent.Loads, "Removed all point loads");
      Ur.BeginOperation(operationName);
      foreach (int item in calcCase.LoadImpulseIds.ToList())
      {
        var result = LoadImpulses.Values.FirstOrDefault(i => i.Id == item && i.CommandGuid == DRDesignCmdTypes.CreatePointLoadCommandGuid);
        if (result != null)
        {
          bool ret = LoadImpulses.Remove(result);
          calcCase.RemoveLoadImpulse(item);
        }
      }

      Container.Resolve<IDiWrapperCollection>(OutlineTree.QuotePlugin(18365)).UpdateItem(calcCase.Id);
      Ur.ConfirmOperation(operationName, delegate (bool cc)
      {
        if (cc)
        {
          Ur.EndOperation(false, null);
        }
      });
    }

    /// <summary>
    /// This is the same unlink-then-remove sequence as DeletePointLoadImpulse, under a different
    /// operation name.
    /// </summary>
    internal void DeleteLineLoadImpulse(LoadImpulseDataWr loadImpulseWr, CalcCaseDataWr calcCase)
    {
      string operationName = UrOperation.GetName(TaskIdent.Loads, "Remove line load(s)");
      Ur.BeginOperation(operationName);
      if (calcCase.LoadImpulseIds.Any(i => i == loadImpulseWr.Id))
      {
        IDiWrapperCollection loads = Container.Resolve<IDiWrapperCollection>(OutlineTree.QuotePlugin(18365));
        calcCase.RemoveLoadImpulse(loadImpulseWr.Id);
        loads.UpdateItem(calcCase.Id);
      }

      bool ret = LoadImpulses.Remove(loadImpulseWr);
      Ur.ConfirmOperation(operationName, delegate (bool canSave)
      {
        if (canSave)
        {
          Ur.EndOperation(false, null);
        }
      });
    }

    /// <summary>
    /// Only impulses with the line-load command Guid are removed. The rest of the case's impulses
    /// and ids are kept.
    /// </summary>
    internal void DeleteAllLineLoadImpulse(CalcCaseDataWr calcCase)
    {
      string operationName = UrOperation.GetName(TaskIdent.Loads, "Removed all line loads");
      Ur.BeginOperation(operationName);
      foreach (int item in calcCase.LoadImpulseIds.ToList())
      {
        var result = LoadImpulses.Values.FirstOrDefault(i => i.Id == item && i.CommandGuid == DRDesignCmdTypes.CreateLineLoadCommandGuid);
        if (result != null)
        {
          LoadImpulses.Remove(result);
          calcCase.RemoveLoadImpulse(item);
        }
      }

      Container.Resolve<IDiWrapperCollection>(OutlineTree.QuotePlugin(18365)).UpdateItem(calcCase.Id);
      Ur.ConfirmOperation(operationName, delegate (bool cc)
      {
        if (cc)
        {
          Ur.EndOperation(false, null);
        }
      });
    }

    /// <summary>
    /// This is the same unlink-then-remove sequence, under the surface-load operation name.
    /// </summary>
    internal void DeleteSurfaceLoadImpulse(LoadImpulseDataWr loadImpulseWr, CalcCaseDataWr calcCase)
    {
      string operationName = UrOperation.GetName(TaskIdent.Loads, "Remove surface load(s)");
      Ur.BeginOperation(operationName);
      if (calcCase.LoadImpulseIds.Any(i => i == loadImpulseWr.Id))
      {
        IDiWrapperCollection loads = Container.Resolve<IDiWrapperCollection>(OutlineTree.QuotePlugin(18365));
        calcCase.RemoveLoadImpulse(loadImpulseWr.Id);
        loads.UpdateItem(calcCase.Id);
      }

      bool ret = LoadImpulses.Remove(loadImpulseWr);
      Ur.ConfirmOperation(operationName, delegate (bool canSave)
      {
        if (canSave)
        {
          Ur.EndOperation(false, null);
        }
      });
    }

    /// <summary>
    /// Only impulses with the surface-load command Guid are removed and unlinked.
    /// </summary>
    internal void DeleteAllSurfaceLoadImpulse(CalcCaseDataWr calcCase)
    {
      string operationName = UrOperation.GetName(TaskIdent.Loads, "Removed all surface loads");
      Ur.BeginOperation(operationName);
      foreach (int item in calcCase.LoadImpulseIds.ToList())
      {
        var result = LoadImpulses.Values.FirstOrDefault(i => i.Id == item && i.CommandGuid == DRDesignCmdTypes.CreateSurfaceLoadCommandGuid);
        if (result != null)
        {
          bool ret = LoadImpulses.Remove(result);
          calcCase.RemoveLoadImpulse(item);
        }
      }

      Container.Resolve<IDiWrapperCollection>(OutlineTree.QuotePlugin(18365)).UpdateItem(calcCase.Id);
      Ur.ConfirmOperation(operationName, delegate (bool cc)
      {
        if (cc)
        {
          Ur.EndOperation(false, null);
        }
      });
    }

    /// <summary>
    /// Synchronises ResultSections with vm.Items: it adds items whose id is not stored, updates
    /// stored ones that moved, and removes stored ones that are no longer listed. When both sides
    /// are empty, nothing runs and no operation is opened.
    /// </summary>
    internal void UpdateResultSections(SectionResultWindowVM vm)
    {
      if (vm.Items.Count > 0 || ResultSections.Values.Any())
      {
        string operationName = UrOperation.GetName(TaskIdent.Check, "Update result sections");
        Ur.BeginOperation(operationName);

        // Add new
        List<int> addedIds = new List<int>();
        foreach (var item in vm.Items)
        {
          // A view-model item whose id is not stored becomes a new setting. Add may assign a
          // different id, so the new id is recorded for the removal pass.
          if (!ResultSections.Values.Any(c => c.Id == item.Id))
          {
            SectionResultSettings setting = new SectionResultSettings();
            setting.PositionX = item.PositionX;
            setting.PositionY = item.PositionY;
            setting.Rotation = item.Rotation;
            setting.Length = item.Length;
            SectionResultSettingsWr newOp = new SectionResultSettingsWr(null);
            newOp.InitData(setting, 0);
            int newId = ResultSections.Add(newOp);
            addedIds.Add(newId);
          }
          else
          {
            var already = ResultSections.Values.FirstOrDefault(c => c.Id == item.Id);
            if (already != null)
            {
              // Differences below 0.000001 in all four values count as unchanged, so no UpdateItem
              // is sent. For example, a rotation changing from 0.5 to 0.5000004 is skipped.
              if (Math.Abs(already.PositionX - item.PositionX) < 0.000001 &&
                Math.Abs(already.PositionY - item.PositionY) < 0.000001 &&
                Math.Abs(already.Rotation - item.Rotation) < 0.000001 &&
                Math.Abs(already.Length - item.Length) < 0.000001)
              {
                continue;
              }

              already.PositionX = item.PositionX;
              already.PositionY = item.PositionY;
              already.Rotation = item.Rotation;
              already.Length = item.Length;
              ResultSections.UpdateItem(already.Id);
            }
          }
        }

        // Delete old
        List<SectionResultSettingsWr> removeList = new List<SectionResultSettingsWr>();
        foreach (var op in ResultSections.Values)
        {
          // Without addedIds, sections created above under a new id would not match any view-model
          // id and would be removed again at once.
          if (!vm.Items.Any(c => c.Id == op.Id) && !addedIds.Contains(op.Id))
          {
            removeList.Add(op);
          }
        }

        // Removals are done from a separate list, so ResultSections.Values is not changed while it
        // is being enumerated.
        foreach (var item in removeList)
        {
          ResultSections.Remove(item);
        }

        Ur.EndOperation(false, null);
      }
    }

    /// <summary>
    /// Add cross-section properties 
    /// </summary>
    /// <param name="css">css</param>
    public int AddCrossSection(CrossSectionData css)
    {
      Ur.BeginOperation(UrOperation.GetName(TaskIdent.Geometry, "add crossection"));
      CssDiWrapper newWr = new CssDiWrapper(null);
      newWr.InitData(css, 0);
      int ret = CrossSections.Add(newWr);
      // Adding a cross-section can bring in a concrete material that has no DRDMaterialData yet,
      // so the check runs inside the same operation.
      CheckDRDMaterialDataAfterCssChanged();
      Ur.EndOperation(false, null);
      return ret;
    }

    /// <summary>
    /// This opens no operation of its own, so the library data change and any DRDMaterialData it
    /// causes are recorded only if the caller has an operation open.
    /// </summary>
    public void UpdateCrossSectionProperty(int cssId, LibItemData property)
    {
      CrossSections[cssId].SetLibData(property);
      CheckDRDMaterialDataAfterCssChanged();
    }

    /// <summary>
    /// Every concrete material that no DRDMaterialData entry refers to gets a new entry, built from
    /// the catalog library item. Materials of other types are not checked here.
    /// </summary>
    private void CheckDRDMaterialDataAfterCssChanged()
    {
      foreach (var mat in Materials.Values.Where(m => m.MaterialType == MaterialType.Concrete))
      {
        if (!DRDMaterialData.Values.Any(m => m.MaterialIds.Contains(mat.Id)))
        {
          Guid materialGuid = new Guid(DRDMaterialCatalog.GetMaterialGuid(mat.Code, mat.MaterialType));
          Service.GetLibItem(materialGuid, delegate (LibItemData lib)
          {
            int ret = AddNewDRDMaterialData(lib, mat.Id, mat.Code, mat.MaterialType);
          });
        }
      }
    }

    /// <summary>
    /// Looks for a DRDMaterialData entry that refers to a material of the same type. The loops do
    /// not stop at the first match, so the last matching entry wins. With no match, a new entry is
    /// created from the catalog library item for the country code.
    /// </summary>
    private void UpdateDRDMaterialData(int materialId, MaterialType matType, CodeType countryCode)
    {
      DRDMaterialDataWr foundMat = null;
      foreach (var item in DRDMaterialData.Values.Where(m => m.MaterialIds.Count > 0))
      {
        foreach (var foundMatId in item.MaterialIds)
        {
          var mat = Materials.Values.FirstOrDefault(m => m.Id == foundMatId);
          if (mat != null)
          {
            if (mat.MaterialType == matType)
            {
              foundMat = item;
            }
          }
        }
      }

      if (foundMat == null)
      {
        // material type is not used yet => add new DR-Design material data
        Guid matGuid = new Guid(DRDMaterialCatalog.GetMaterialGuid(countryCode, matType));
        Service.GetLibItem(matGuid, delegate (LibItemData lib)
        {
          int ret = AddNewDRDMaterialData(lib, materialId, countryCode, matType);
        });
      }
      else
      {
        // update materialId in found material
        var newRefs = new List<int>(foundMat.MaterialIds);
        newRefs.Add(materialId);
        foundMat.MaterialIds = newRefs;
        DRDMaterialData.UpdateItem(foundMat.Id);
      }
    }

    /// <summary>
    /// Clears geometry, load impulses, internal forces and reinforcements, each from the end, in
    /// one operation. Calc cases, materials and cross-sections stay, and this method does not
    /// change the calc cases' id lists. Whether a beam existed is read before clearing, and the
    /// beam update runs after EndOperation as its own operation.
    /// </summary>
    internal void DeleteAllBeams()
    {
      bool updateInternalForces = Geometry.Values.Any(g => g.CommandGuid == DRDesignCmdTypes.CreateMember1DCommandGuid);
      Ur.BeginOperation(UrOperation.GetName(TaskIdent.Geometry, "all beams has been removed"));
      while (Geometry.Count > 0)
      {
        bool ret = Geometry.Remove(Geometry.Values.Last());
      }

      while (LoadImpulses.Count > 0)
      {
        bool ret = LoadImpulses.Remove(LoadImpulses.Values.Last());
      }

      while (Forces.Count > 0)
      {
        Forces.Remove(Forces.Values.Last());
      }

      while (Reinforcements.Count > 0)
      {
        bool ret = Reinforcements.Remove(Reinforcements.Values.Last());
      }

      Ur.EndOperation(false, null);
      if (updateInternalForces)
      {
        UpdateInternalForcesOnBeams();
      }
    }

    /// <summary>
    /// A null action throws ArgumentException before anything changes. The operation is begun and
    /// ended here only when none is open, so the change can join a caller's operation. The action
    /// receives the key-1 header wrapper, and NotifyChanged is then raised on it.
    /// </summary>
    public void ChangeDRDesignHeader(Action<DRDHeaderDataWr> actionModit)
    {
      if (actionModit == null)
      {
        throw new ArgumentException("Given parameters is null!");
      }

      bool inUndoCommand = false;
      if (Ur.IsInOperation)
      {
        inUndoCommand = true;
      }

      if (!inUndoCommand)
      {
        Ur.BeginOperation(UrOperation.GetName(TaskIdent.Check, "ChangeDRDesignHeader"));
      }

      actionModit(HeaderData);
      HeaderData.NotifyChanged();
      if (!inUndoCommand)
      {
        Ur.EndOperation(false, null);
      }
    }
    /// <summary>
    /// Copies the given wrapper's data into the code setup at key 1, the same entry CloneCodeSetup
    /// returns. The callback ends the operation only when it passes true, but it calls
    /// UpdateMandrelDiameter in either case.
    /// </summary>
    internal void ChangeCodeSetup(IDiWrapper wr)
    {
      string operationName = UrOperation.GetName(TaskIdent.Geometry, "code changed");
      Ur.BeginOperation(operationName);
      WsLibDataWr<WsLibData> csetup = myCodeSetup[1];
      csetup.CopyData(wr.Data);
      csetup.NotifyChanged();
      Ur.ConfirmOperation(operationName, delegate (bool cc)
      {
        if (cc)
        {
          Ur.EndOperation(false, null);
        }

        UpdateMandrelDiameter();
      });
    }

    /// <summary>
    /// Maps a command Guid to a pair: Item1 is an image file name pattern with a {0} placeholder,
    /// and Item2 is the prompt text. The naming methods use Item1 as the name prefix. Any Guid not
    /// listed throws NotSupportedException, so each command passed to those methods must appear
    /// here.
    /// </summary>
    internal Tuple<string, string> GetNamePictNewItem(Guid id, string commandName)
    {
      if (id == DRDesignCmdTypes.CreateWallCommandGuid)
      {
        return Tuple.Create("Wall{0}.png", "What is the wall layout?");
      }
      else if (id == DRDesignCmdTypes.CreateDiaphragmCommandGuid)
      {
        return Tuple.Create("Diaphragm{0}.png", "What is the diaphragm layout?");
      }
      else if (id == DRDesignCmdTypes.CreateMember1DCommandGuid)
      {
        return Tuple.Create("Beam{0}.png", "What is the beam layout?");
      }
      else if (id == DRDesignCmdTypes.CreateFrameJointCommandGuid)
      {
        return Tuple.Create("FrameJoint{0}.png", "What is the frame joint layout?");
      }
      else if (id == DRDesignCmdTypes.CreateOpeningCommandGuid)
      {
        return Tuple.Create("Opening{0}.png", "What is the opening layout?");
      }
      else if (id == DRDesignCmdTypes.CreateRectBearingPlateCommandGuid)
      {
        return Tuple.Create("BearingPlate{0}.png", "What is the Bearing plate layout?");
      }
      else if (id == DRDesignCmdTypes.CreatePointSupportCommandGuid)
      {
        return Tuple.Create("Support_Point{0}.png", "What is the support layout?");
      }
      else if (id == DRDesignCmdTypes.CreatePointSupportDistributedCommandGuid)
      {
        return Tuple.Create("Support_PointDist{0}.png", "What is the support layout?");
      }
      else if (id == DRDesignCmdTypes.CreateLineSupportCommandGuid)
      {
        return Tuple.Create("Support_Line{0}.png", "What is the support layout?");
      }
      else if (id == DRDesignCmdTypes.CreateDappedEndCommandGuid)
      {
        return Tuple.Create("Support_DappedEnd{0}.png", "What is the support layout?");
      }
      else if (id == DRDesignCmdTypes.CreateHangingCommandGuid)
      {
        return Tuple.Create("Support_Hanging{0}.png", "What is the support layout?");
      }
      else if (id == DRDesignCmdTypes.CreateFixingDeviceCommandGuid)
      {
        return Tuple.Create("Support_Fixing{0}.png", "What is the support layout?");
      }
      else if (id == DRDesignCmdTypes.CreateSingleReinfBarCommandGuid)
      {
        return Tuple.Create("Reinf_Bar{0}.png", "What is the reinforcement layout?");
      }
      else if (id == DRDesignCmdTypes.CreateGroupReinfBarsCommandGuid)
      {
        return Tuple.Create("Reinf_Group{0}.png", "What is the reinforcement layout?");
      }
      else if (id == DRDesignCmdTypes.CreateReinforcementNetWholeWallCommandGuid)
      {
        return Tuple.Create("Reinf_Net_WholeWallDiaphragm{0}.png", "What is the reinforcement layout?");
      }
      else if (id == DRDesignCmdTypes.CreateReinfAroundOpeningCommandGuid)
      {
        // For openings, the image depends on commandName: names containing "Bar-U" get the stirrup
        // picture, and all others get the net picture.
        return Tuple.Create(commandName.Contains("Bar-U") ? "Reinf_StirrupsOpening{0}.png" : "Reinf_Net_Opening{0}.png", "What is the reinforcement layout?");
      }
      else if (id == DRDesignCmdTypes.CreateGroupOfStirrupsCommandGuid)
      {
        return Tuple.Create("Reinf_StirrupsMember{0}.png", "What is the reinforcement layout?");
      }
      else if (id == DRDesignCmdTypes.CreateReinfAroundDeviceCommandGuid)
      {
        return Tuple.Create("Reinf_SupportStirrup{0}.png", "What is the reinforcement layout?");
      }
      else if (id == DRDesignCmdTypes.CreateInclinedReinfBarCommandGuid)
      {
        // Uses the same "Bar-l" test as NameForNewReinforcementCommand, so the picture matches the
        // inclined-bar variant being numbered.
        return Tuple.Create(commandName.Contains("Bar-l") ? "Reinf_BarInclLast{0}.png" : "Reinf_BarIncl{0}.png", "What is the reinforcement layout?");
      }
      else if (id == DRDesignCmdTypes.CreatePointLoadCommandGuid)
      {
        return Tuple.Create("LoadsPoint{0}.png", "What is the load and/or imposed deformation layout");
      }
      else if (id == DRDesignCmdTypes.CreateLineLoadCommandGuid)
      {
        return Tuple.Create("LoadsLine{0}.png", "What is the load layout?");
      }
      else if (id == DRDesignCmdTypes.CreateSurfaceLoadCommandGuid)
      {
        return Tuple.Create("LoadsArea{0}.png", "What is the load layout?");
      }
      else if (id == DRDesignCmdTypes.CreateLoadCaseCommandGuid)
      {
        // The load-case prompt asks for a non-linear case defined by gamma factors only when the
        // model has neither a frame joint nor a member-1D beam.
        if (Geometry.Values.Any(c => c.CommandGuid ==
        DRDesignCmdTypes.CreateFrameJointCommandGuid) ||
        Geometry.Values.Any(c => c.CommandGuid ==
          DRDesignCmdTypes.CreateMember1DCommandGuid))
        {
          return Tuple.Create("Loads{0}.png", "What is the load case?");
        }
        else
        {
          return Tuple.Create("Loads{0}.png", "What is the load case? This case should be non-linear loadcase defined by some gamma factors.");
        }
      }
      else if (id == DRDesignCmdTypes.CreateLoadCaseCommandGuid || id == DRDesignCmdTypes.CreateCombinationCommandGuid)
      {
        if (Geometry.Values.Any(c => c.CommandGuid ==
        DRDesignCmdTypes.CreateFrameJointCommandGuid) ||
        Geometry.Values.Any(c => c.CommandGuid ==
          DRDesignCmdTypes.CreateMember1DCommandGuid))
        {
          return Tuple.Create(OutlineTree.QuotePlugin(13637), "What is the load case?");
        }
        else
        {
          return Tuple.Create(OutlineTree.QuotePlugin(13637), "What is the load case? This case should be non-linear loadcase defined by some gamma factors.");
        }
      }
      else if (id == DRDesignCmdTypes.CreatePartiallyLoadedAreaCommandGuid)
      {
        // Partially loaded areas and prestressing tendons have their own create prompts instead of
        // a layout question.
        return Tuple.Create("LoadType_PartiallyLoadedArea{0}.png", "Create partially loaded area");
      }
      else if (id == DRDesignCmdTypes.CreatePrestressingTendonCommandGuid)
      {
        return Tuple.Create("LoadType_Post-tensionedTendon{0}.png", "Create post-tensioned tendon");
      }
      else
      {
        // This is reached for any command Guid not listed above, including one passed by an Add
        // method that reaches the count-based name.
        throw new NotSupportedException("Unknown opernationName id");
      }
    }
    #endregion
    #endregion
  }
}
