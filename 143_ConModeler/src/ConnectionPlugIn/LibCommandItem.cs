using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.Connections.Data;
using SyneLin.WsLib.PlugIn;
using SyneLin.Common;
using ConModeler.ConnectionPlugIn.LibCommand;
using Unity;
using CI.Geometry3D;
using SyneLin.Connections.Model;
using System.Xml.Serialization;
using SyneLin.WsCommon;
using PrideZa.Plugin;
using SyneLin.WsLib; 
using SyneLin.WsLibCssService;
using SyneLin.Connections;
using CI.ApplicationSettings.PreDesign;
using SyneLin.Connections.Commands.DataProviders;
using SyneLin.Connections.Commands;
using ConModeler.ConnectionPlugIn.Adapters;
using ConModeler.Connection2D;
using CI.CommonWs;
using CI.ModelWs.Reader;
using CI.Geometry2D;
using ConModeler.Connection2D.ToolProviders;
using SyneLin.Connections.Model.Providers;

namespace ConModeler.ConnectionPlugIn {
  /// <summary>
  /// Base for library items that convert between stored property data and one command data type T.
  /// Derived classes supply the define, validation and both conversions.
  /// </summary>
  public abstract class LibCommandItem<T> : WsLibItem, ILibCmdItem where T : class, IConnectionCmdData {
    /// <summary>
    /// Command factory
    /// </summary>
    private LibCommandFactory myFactory;
    /// <summary>
    /// Definition of this CommandLibrary item
    /// </summary>
    private LibItemDefine myDefine;
    /// <summary>
    /// Default command data, created by the connection command factory on first use
    /// </summary>
    private T myDefaultCommandData;

    protected IConnectionEditorContextProvider myContextProvider;

    #region Abstract methods
    public abstract void CreateMyDefine(LibItemDefine def);
    public abstract bool MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret);
    public abstract void FromCM(LibItemData libData, T cmdData, IConnectionEditorContext context);
    public abstract void ToCM(T cmdData, LibItemData libData, IConnectionEditorContext context);
    public abstract void InitializeOperation(LibItemData libData, ConnectionCmdData cmdData, IConnectionEditorContext context, IPDSettings pDSettings);
    public abstract void CleanUpDefaultValues(LibItemData libData, IConnectionEditorContext context, IPDSettings pDSettings, bool cleanup = true);
    #endregion

    public LibCommandItem(IConnectionEditorContextProvider contextProvider, IUnitsProvider? units = null)
      : base(units)
    {
      myContextProvider = contextProvider;
    }

    #region Initialization and Define -----

    public void Initialize(LibCommandFactory factory) {
      myFactory = factory;
    }
    /// <summary>
    /// The define is built once and cached; later calls return the same instance.
    /// </summary>
    public override LibItemDefine CreateDefine() {
      if (myDefine == null) {
        myDefine = LibItemDefine.Empty;
        CreateMyDefine(myDefine);
      }
      return myDefine;
    }
    #endregion

    #region Validation
    /// <summary>
    /// Visibility starts empty so MyValidate adds only the hidden ids. Any exception turns into a
    /// failed result with a generic message instead of propagating.
    /// </summary>
    public override ValidateResult Validate(bool initial, LibItemData data) {
      var ret = new ValidateResult();
      ret.UnVisibility = new Dictionary<int, bool?>();
      try {
        ret.Result = MyValidate(initial, data, myContextProvider.ActualContext, ret);
      }
      catch (Exception) {
        ret.Result = false;
        ret.Message = Properties.Resources.CmdErr_InvalidProperties;
      }
      return ret;
    }
    #endregion

    /// <summary>
    /// Converts data from the connection command object to LibItemData structure
    /// We need this when we show the command in the UI
    /// </summary>
    /// <param name="commandData"></param>
    /// <param name="context"></param>
    /// <returns></returns>
    public LibItemData FromCM(IConnectionCmdData commandData, IConnectionEditorContext context = null) {
      var libData = GetDefaultLibData();
      // Starts from a clone of the define's initial data, so properties the item does not write
      // keep their defaults. Throws if commandData is not T.
      FromCM(libData, (T)commandData, context != null ? context : myContextProvider.ActualContext);
      return libData;
    }
    /// <summary>
    /// Converts data from LibItemData structure to the connection command object
    /// We need this when we run the command on 3D model
    /// </summary>
    /// <param name="libData"></param>
    /// <param name="context"></param>
    /// <returns></returns>
    public ConnectionCmdData ToCM(LibItemData libData, IConnectionEditorContext context = null) {
      // Fills a new command object created by the factory, so each call returns its own instance.
      var ret = myFactory.ConnectionCommandFactory.CreateCommandData(this.GetType().GUID) as T;
      // Synchronizes the data with the define before reading, so each property id read in ToCM is
      // expected to be present.
      CreateDefine().Synchronize(libData);
      ToCM(ret, libData, context != null ? context : myContextProvider.ActualContext);
      return ret as ConnectionCmdData;
    }
    /// <summary>
    /// Starts adaptation of plugin to a new plugin version.
    /// </summary>
    /// <param name="libData">Data to be updated</param>
    /// <param name="globalVersion">Global version of data which libData represent</param>
    public virtual void VersionUpdate(LibItemData libData, int globalVersion) {
    }


    /// <summary>
    /// Gets beam data id from path.
    /// These works are expected : Path like "#2" or path like IConnectionTemplatesTools.BeamByOperation
    /// </summary>
    public static int ParseBeamPath(string address, IConnectionEditorContext context) {
      // An empty path yields 0 without touching the context.
      if (string.IsNullOrEmpty(address)) {
        return 0;
      }

      int inside = 0;
      if (address[0] == '#') {
        inside = int.Parse(address.Substring(1));
      }
      else if (address.StartsWith(ConnectionTemplatesTools.BeamByOperation)) {
        inside = ConnectionTemplatesTools.ParseBeamOperationId(address);
      }
      else {
        throw new NotImplementedException("ParseBeamPath - Not implemented correctly");
      }
      // An id of 0 falls back to the first beam of the workspace; this throws if there are no
      // beams.
      if (inside == 0) {
        inside = context.DataWs.Beams.First().Value.Id;
      }

      return inside;
    }

    /// <summary>
    /// Gets material id from path.
    /// Path like "#2" is expected
    /// </summary>

    public int ParseMatId(string adress, ConnectionDataContract context) {
      // Returns 0 for empty input or a path not starting with '#'; a '#' followed by non-digits
      // makes int.Parse throw.
      int matId = 0;
      if (string.IsNullOrWhiteSpace(adress)) {
        return 0;
      }
      else if (adress[0] == '#') {
        matId = int.Parse(adress.Substring(1));
      }

      return matId;
    }
    public MaterialMprlData ParseMaterial(string material, ConnectionDataContract connectionData) {
      return LibCmdTools.ParseMaterial(material, connectionData);
    }
    public string GetWeldMaterialName(WeldDataCmdProp weldData, CodeType designCode) {
      // Material is given as "#id". AISC 358 substitutes a code default when no material is set.
      string material = weldData.Material == null ? null : "#" + weldData.Material.Id;
      if (designCode == CodeType.eAISC358) {
        material = weldData.Material == null ? CodeDependentData.GetDefaultWeldMaterial(designCode) : "#" + weldData.Material.Id;
      }

      //new user mat not created yet
      if (weldData.Material != null && weldData.Material.Id < 1) {
        material = weldData.Material.MprlName;
      }
      return material;
    }
    /// <summary>
    /// Option ids are list index plus shiftInx. If the stored id matches none, selection falls back
    /// to defaultSelectedPlateInx, or to 0 for an empty list, and the property is written back. The
    /// filter list is always set.
    /// </summary>
    public static IPlate SetPlateOfBeamFiltering(LibItemData data, ValidateResult ret, int conBeamPltPropId, List<IPlate> filteredOrderedPlates, int shiftInx = 0, bool useUserName = false, int defaultSelectedPlateInx = 0) {
      IPlate plate = null;
      var plateFilter = FilterSelectOpCmdProp.Default;
      var plateProp = data.ReadObject<SelectOpCmdProp>(conBeamPltPropId);
      var currentPlateId = plateProp.ActualId;
      bool plateFound = false;
      for (int i = 0; i < filteredOrderedPlates.Count; i++) {
        var p = filteredOrderedPlates[i];
        if (currentPlateId == (i + shiftInx)) {
          plateFound = true;
          plate = p;
        }
        plateFilter.List.Add(new FilterSelectOpCmdProp.Rec { Id = i + shiftInx, Name = useUserName ? p.Name : ConnectedBeamTools.GetPartTypeNameWithSequence(p) });
      }
      if (plateFound == false) {
        if (filteredOrderedPlates.Count > 0) {
          plateProp.ActualId = defaultSelectedPlateInx + shiftInx;
          plate = filteredOrderedPlates[defaultSelectedPlateInx];
        }
        else {
          plateProp.ActualId = 0;
        }
        data.WriteObject<SelectOpCmdProp>(conBeamPltPropId, plateProp);
      }
      ret.SetFiltering(conBeamPltPropId, plateFilter);

      return plate;
    }

    /// <summary>
    /// Same selection rule as above for a plate property that also carries a side.
    /// </summary>
    public static IPlate SetPlateOfBeamFilteringWithSide(LibItemData data, ValidateResult ret, int conBeamPltPropId, List<IPlate> filteredOrderedPlates, int shiftInx, bool useUserName = false, int defaultSelectedPlateInx = 0) {
      IPlate plate = null;
      var plateFilter = FilterSelectOpCmdProp.Default;
      var plateProp = data.ReadObject<PlateWithSideCmdProp>(conBeamPltPropId);
      var currentPlateId = plateProp.ActualId;
      bool plateFound = false;
      for (int i = 0; i < filteredOrderedPlates.Count; i++) {
        var p = filteredOrderedPlates[i];
        if (currentPlateId == (i + shiftInx)) {
          plateFound = true;
          plate = p;
        }
        plateFilter.List.Add(new FilterSelectOpCmdProp.Rec { Id = i + shiftInx, Name = useUserName ? p.Name : ConnectedBeamTools.GetPartTypeNameWithSequence(p) });
      }
      if (plateFound == false) {
        if (filteredOrderedPlates.Count > 0) {
          plateProp.ActualId = defaultSelectedPlateInx + shiftInx;
          plate = filteredOrderedPlates[defaultSelectedPlateInx];
        }
        else {
          plateProp.ActualId = 0;
        }
        data.WriteObject<PlateWithSideCmdProp>(conBeamPltPropId, plateProp);
      }
      ret.SetFiltering(conBeamPltPropId, plateFilter);

      return plate;
    }

    public virtual List<LibCommand.PropertyMapItem> GetPropertyMap() {
      return new List<LibCommand.PropertyMapItem>();
    }

    /// <summary>
    /// The operation id is stored in AddData as a binary IntParam; missing data reads as 0.
    /// </summary>
    public int GetOperationID(LibItemData libData)
    {
      if (libData.AddData == null)
        return 0;

      return DataSerializer<IntParam>.ReadBIN(libData.AddData).Value;
    }
    public void SetOperationID(int id, LibItemData libData)
    {
      libData.AddData = DataSerializer<IntParam>.WriteBIN(new IntParam() { Value = id });
    }

    protected void WriteVisibility(Dictionary<int, bool?> unVisibility, int key, bool? value) {
      if (unVisibility.ContainsKey(key)) {
        unVisibility[key] = value;
      }
      else {
        unVisibility.Add(key, value);
      }
    }

    #region From/To CM

    /// <summary>
    /// Returns default LibItemData on base of item definition
    /// </summary> 
    public LibItemData GetDefaultLibData() {
      // Returns a clone so callers can change the data without altering the cached initial data.
      var def = CreateDefine();
      return def.InitData.Clone();
    }

    /// <summary>
    /// Shared command object for current operation with default connection definition. 
    /// We must not use it directly in ToCM method
    /// </summary> 
    public T DefaultCommandData {
      get {
        // Created lazily from this type's Guid attribute, so Initialize must have set the factory
        // first. The cast yields null if the factory returns another type.
        if (myDefaultCommandData == null) {
          myDefaultCommandData = myFactory.ConnectionCommandFactory.CreateCommandData(this.GetType().GUID) as T;
        }
        return myDefaultCommandData;
      }
    }
    /// <summary>
    /// Returns default CommandData object for current operation as IConnectionCmdData interface.
    /// We must not use it directly in ToCM method
    /// </summary> 
    public ConnectionCmdData GetDefaultCommandData() {
      return DefaultCommandData as ConnectionCmdData;
    }

    #endregion
    public virtual List<DataRec> AnchoringEditorData(LibItemData libData) {
      if (libData.Data == null) {
        return null;
      }
      // Uses the last record of this type when several exist; returns null when none or no data.
      var data = libData.Data.Values.LastOrDefault(i => i.Type == "AnchoringEditorData2");
      if (data != null) {
        return new List<DataRec> { new DataRec(data) };
      }
      return null;
    }
  }
}
