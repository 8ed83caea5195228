/*
 * Builds the property sheet for a gusset-plate connection, fills it with defaults, decides which
 * properties are shown, and copies values between the property store (LibItemData) and a
 * GussetData object. Every property id is the numeric value of the nested myID enum. Shared static
 * sub-libraries add and handle the plate, weld and bolt sections. CreateMyDefine declares the
 * properties, and InitializeOperation seeds them and then calls CleanUpDefaultValues without
 * cleanup. MyValidate hides properties according to the ConnectedTo mode and the connection type,
 * while FromCM and ToCM map GussetData into and out of the same ids. The three ConnectedToType
 * modes (new plate, existing plate, plate of another member) recur in MyValidate, FromCM and ToCM,
 * and any other value throws NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using GALVENO;
using CI.ApplicationSettings.PreDesign;
using CI.Mathematics;
using CI.Common;
using SyneLin.Connections;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.OpenModel.Parameters;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using ConModeler.Properties;
using ConModeler.ConnectionPlugIn.DataContract;
using SyneLin.Common;

#nullable disable
namespace ConModeler.ConnectionPlugIn;

/// <summary>
/// Ties this command to GussetData through LibCommandItem&lt;GussetData&gt;. The sub-library
/// objects below are static, so every instance of the command shares them and any state they hold.
/// </summary>
[Guid("541bb4fd-11b1-4782-a88b-6c057e61ed5c")]
public class GussetLibCmd3 : LibCommandItem<GussetData>
{
  /// <summary>
  /// Plate section helper, built with 0.0. Its validate, FromCM and ToCM are called only in the
  /// NewPlate mode; the other two modes hide all of its ids.
  /// </summary>
  private static readonly PlateDataSubLib basicPlateData;
  /// <summary>
  /// Weld section helper. Its MyValidate runs only for welded connections, while its FromCM and
  /// ToCM always run with GussetData.Weld.
  /// </summary>
  private static readonly WeldSubLibCmd weldData;
  /// <summary>
  /// Bolt section helper. InitializeOperation seeds its rows and columns, and MyValidate validates
  /// it only when the connection type is not Welded.
  /// </summary>
  private static readonly ConnectorsSubLibCmd3 boltsData3;
  /// <summary>
  /// The plate-group ids from PlateGroup (6) through PlateShapeParam2 (18). They are hidden as a
  /// block in the ExistingPlate and PlateOfConnected modes.
  /// </summary>
  private static readonly GussetLibCmd3.myID[] plateEnums;
  /// <summary>
  /// Tolerance passed to GetParallelPlatesToVector. FromCM and ToCM also pass this value as a
  /// literal in some calls, so changing only this constant would make those calls filter plates
  /// differently from MyValidate.
  /// </summary>
  public const double AngleTolerance = 0.08715574274765818;
  /// <summary>
  /// Offset added to a plate's list index to form its id in the ConnectedPlate (28) combo, which
  /// keeps 0 free for the no-plate entry; list index 2 is stored as 102. SetConnectedBeamPlates
  /// adds the literal 100, which must stay equal to this.
  /// </summary>
  private const int PlateInxShift = 100;

  static GussetLibCmd3()
  {
    basicPlateData = new PlateDataSubLib(0.0);
    weldData = new WeldSubLibCmd();
    boltsData3 = new ConnectorsSubLibCmd3(default(PolarInputType), 0);
    // Enum.GetValues returns the values sorted by number, so skipping 6 and taking 13 gives
    // PlateGroup through PlateShapeParam2. Inserting or renumbering myID members moves this
    // window.
    plateEnums = ((IEnumerable<GussetLibCmd3.myID>) System.Enum.GetValues(typeof (GussetLibCmd3.myID))).Skip<GussetLibCmd3.myID>(6).Take<GussetLibCmd3.myID>(13).ToArray<GussetLibCmd3.myID>();
  }

  public GussetLibCmd3(IConnectionEditorContextProvider contextProvider)
    : base(contextProvider)
  {
    // The units provider is created only where the base constructor set none.
    if (myUnitsProvider != null)
      return;
    myUnitsProvider = new SyneLin.Common.UnitsProvider();
  }

  public override void CreateMyDefine(LibItemDefine def)
  {
    // The stored wizard settings are used here only to supply the default welding material of the
    // plate weld (id 25).
    WizardSettings wizardSettings = SettingsStorage.ReadData<WizardSettings>();
    // Stays at default(PreferredRounding) when there is no workspace, and that value then drives
    // GetClosestDefaultSize below.
    PreferredRounding preferredRounding = default(PreferredRounding);
    if (this.myContextProvider != null && this.myContextProvider.ActualContext.DataWs != null)
    {
      CodeType designCode = this.myContextProvider.ActualContext.DataWs.HeaderData.DesignCode;
      // Settings saved for a different design code are replaced by that code's defaults, so the
      // default weld material matches the current code.
      if (wizardSettings == null || designCode != wizardSettings.DesignCode)
        wizardSettings = WizardSettings.Default(designCode);
      preferredRounding = this.myContextProvider.ActualContext.Rounding;
    }
    else
      wizardSettings = null;
    def.AddGroupe(0, SyneLin.Connections.Properties.Resources.CmdName_GussetPlateHeader, string.Empty);
    // Ids 1 to 12 cover the member selection, the ConnectedTo mode, the existing-plate selectors,
    // and the bottom and side type and object ids 7 to 12. MyValidate always hides ids 7 to 12,
    // but FromCM fills them.
    def.AddObject<SelectOpCmdProp>(1, Properties.Resources.Member, Properties.Resources.Guss_ConnectedMemberTT, new SelectOpCmdProp(), true);
    def.AddEnum<ConnectedToType>(2, Properties.Resources.ConnectedTo, Properties.Resources.Guss_ConnectedToTT, ConnectedToType.NewPlate, LibCmdDefines.DefConnectedToNEFList);
    def.AddObject<SelectOpCmdProp>(3, Properties.Resources.Guss_Plates, Properties.Resources.Guss_PlatesTT, new SelectOpCmdProp(), true);
    def.AddObject<SelectOpCmdProp>(4, Properties.Resources.Guss_Members, Properties.Resources.Guss_MembersTT, new SelectOpCmdProp(), true);
    def.AddObject<SelectOpCmdProp>(5, Properties.Resources.Guss_MemberPlates, Properties.Resources.Guss_MemberPlatesTT, new SelectOpCmdProp(), true);
    def.AddGroupe(6, Properties.Resources.Guss_ConnectedToNewPlate, string.Empty);
    def.AddEnum<RequiredPartType>(7, Properties.Resources.Guss_BottomObjType, Properties.Resources.Guss_BottomObjTypeTT, RequiredPartType.Beam, LibCmdDefines.ConnectionPartBeamPlateDefine);
    def.AddObject<SelectOpCmdProp>(8, Properties.Resources.Guss_BottomObject, Properties.Resources.Guss_BottomObjectTT, new SelectOpCmdProp(), true);
    def.AddObject<SelectOpCmdProp>(9, Properties.Resources.Guss_BottomObject, Properties.Resources.Guss_BottomObjectTT, new SelectOpCmdProp(), true);
    def.AddEnum<RequiredPartType>(10, Properties.Resources.Guss_SideObjType, Properties.Resources.Guss_SideObjTypeTT, RequiredPartType.None, LibCmdDefines.ConnectionPartNoneBeamPlateDefine);
    def.AddObject<SelectOpCmdProp>(11, Properties.Resources.Guss_SideObject, Properties.Resources.Guss_SideObjectTT, new SelectOpCmdProp(), true);
    def.AddObject<SelectOpCmdProp>(12, Properties.Resources.Guss_SideObject, Properties.Resources.Guss_SideObjectTT, new SelectOpCmdProp(), true);
    // Ids 29 and 30 (R1Entity, R2Entity) carry a switch between beam and plate. The allowed part
    // types travel as a binary-serialized RequiredPartTypeDescritionArray in the property's extra
    // object. The bottom object defaults to a beam and the side object to none.
    def.AddObject<SelectOpCmdWithFilterSwitchProp>(29, Properties.Resources.Guss_BottomObject, Properties.Resources.Guss_BottomObjectTT, new SelectOpCmdWithFilterSwitchProp()
    {
      PartType = RequiredPartType.Beam
    }, true, obj: DataSerializer.WriteBIN(LibCmdDefines.ConnectionPartBeamPlateLst, typeof (RequiredPartTypeDescritionArray)));
    def.AddObject<SelectOpCmdWithFilterSwitchProp>(30, Properties.Resources.Guss_SideObject, Properties.Resources.Guss_SideObjectTT, new SelectOpCmdWithFilterSwitchProp()
    {
      PartType = RequiredPartType.None
    }, true, obj: DataSerializer.WriteBIN(LibCmdDefines.ConnectionPartNoneBeamPlateLst, typeof (RequiredPartTypeDescritionArray)));
    // The plate sub-library adds its own ids into the same definition, using the current context
    // and the units provider set in the constructor.
    GussetLibCmd3.basicPlateData.AddMyDefine(def, this.myContextProvider.ActualContext, myUnitsProvider);
    // Default lengths are in metres and are snapped by GetClosestDefaultSize to the preferred
    // rounding: 0.2 for width, 0.15 for depth, and 0.02 for D1, D2 and the gap.
    def.AddDouble(13, Properties.Resources.Cmd_Width, Properties.Resources.Cmd_WidthTT, DefaultSizeHelper.GetClosestDefaultSize(0.2, preferredRounding), TypeUnit.Length);
    def.AddDouble(14, Properties.Resources.Cmd_Depth, Properties.Resources.Cmd_DepthTT, DefaultSizeHelper.GetClosestDefaultSize(0.15, preferredRounding), TypeUnit.Length);
    def.AddDouble(15, Properties.Resources.Guss_ShiftingCaption, Properties.Resources.Guss_ShiftingTT, 0.0, TypeUnit.Length);
    def.AddEnum<PlateShapeCode>(16, Properties.Resources.ShapeCaption, Properties.Resources.Guss_PltShapeTT, PlateShapeCode.Rectangular, LibCmdDefines.PlateShapeCodeDefine);
    def.AddDouble(17, Properties.Resources.Cmd_Dimension_D1, Properties.Resources.Cmd_Dimension_D1TT, DefaultSizeHelper.GetClosestDefaultSize(0.02, preferredRounding), TypeUnit.Length);
    def.AddDouble(18, Properties.Resources.Cmd_Dimension_D2, Properties.Resources.Cmd_Dimension_D1TT, DefaultSizeHelper.GetClosestDefaultSize(0.02, preferredRounding), TypeUnit.Length);
    def.AddGroupe(19, Properties.Resources.Guss_Connection, string.Empty);
    def.AddDouble(20, Properties.Resources.Guss_Gap, Properties.Resources.Guss_GapTT, DefaultSizeHelper.GetClosestDefaultSize(0.02, preferredRounding), TypeUnit.Length);
    def.AddEnum<PositionCode>(21, Properties.Resources.Guss_Alignment, Properties.Resources.Guss_AlignmentTT, PositionCode.Centre, LibCmdDefines.FrontRearCentreDefine);
    def.AddObject<SelectOpCmdProp>(28, Properties.Resources.Guss_AlignedPlate, Properties.Resources.Guss_AlignedPlateTT, new SelectOpCmdProp(), true);
    def.AddEnum<GussetNotchType>(22, Properties.Resources.Guss_Notched, Properties.Resources.Guss_NotchTT, GussetNotchType.No, LibCmdDefines.GussetNotchTypeDefine);
    def.AddDouble(26, Properties.Resources.Guss_NotchGap, Properties.Resources.Guss_NotchGapTT, 0.0, TypeUnit.Length);
    def.AddEnum<ConnectionType>(23, Properties.Resources.ConnectionType, Properties.Resources.Cmd_GussetPlateConnectionTypeTT, ConnectionType.Welded, LibCmdDefines.DefConnectionTypeBoltWeld);
    def.AddGroupe(27, Properties.Resources.WeldsGroup, string.Empty);
    // The plate weld (id 25) starts as a fillet of size 0 with the wizard's default welding
    // material, or with a null material when no wizard settings apply.
    def.AddObject<WeldDataCmdProp>(25, Properties.Resources.PlateCaption, Properties.Resources.GussetWeldTT, new WeldDataCmdProp()
    {
      WeldType = WeldDataCmdProp.WeldTypeCode.Fillet,
      Size = 0.0,
      Material = wizardSettings?.DefaultWeldingMaterial.IdMprl
    }, true);
    // The member-to-gusset weld section defaults to a double fillet.
    GussetLibCmd3.weldData.AddMyDefine(def, WeldDataCmdProp.WeldTypeCode.DoubleFillet, Properties.Resources.MemberCaption, Properties.Resources.ConnectedMemberToGussetWeldTT, true, this.myContextProvider.ActualContext);
    // Version (id 24) is a plain int. FromCM writes 1 into it and MyValidate always hides it.
    def.AddInt(24, string.Empty, string.Empty, 0);
    // Bolt rows and columns use a rows-positions header, and the fastener starts as
    // default(Fastener).
    GussetLibCmd3.boltsData3.AddMyDefine(def, new Fastener?(default(Fastener)), preferredRounding, headerType: ConnectorsSubLibCmd3.HeaderType.RowsPositions);
  }

  /// <summary>
  /// Writes the weld type and size for the member weld (id 105) and the plate weld (id 25), plus
  /// the plate thickness (151) and material (150). With cleanup false it writes fixed defaults and
  /// leaves the model alone. With cleanup true it finds this operation's gusset plate and welds,
  /// resizes them in the model, and writes back what it found.
  /// </summary>
  public override void CleanUpDefaultValues(
    LibItemData libData,
    IConnectionEditorContext context,
    IPDSettings pDSettings,
    bool cleanup = true)
  {
    ConnectionDataContract connectionDataContract = context?.DataWs;
    // Nothing is written when there is no workspace data, or when the connected member cannot be
    // found or has no plates.
    if (connectionDataContract == null)
      return;
    bool imperialRounding = pDSettings.PreferredRounding == PreferredRounding.Imperial;
    int currentOperationId = GetOperationID(libData);
    // Only beams that CheckBeamOperationId matches against this operation's id can be the
    // connected member.
    List<IConnectedBeam> list = context.ConnectionModel.Beams.Values.Where<IConnectedBeam>(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId)).ToList<IConnectedBeam>();
    SelectOpCmdProp connectedMember = libData.ReadObject<SelectOpCmdProp>(1);
    IConnectedBeam memberBeam = list.Find(b => b.OperationId == connectedMember.ActualId);
    // The member's first plate is the fallback reference part and material source when no gusset
    // plate is found.
    IPlate memberPlate = memberBeam != null ? memberBeam.Plates.Values.FirstOrDefault<IPlate>() : null;
    if (memberPlate == null)
      return;
    // Defaults are in metres: a 0.004 weld and a 0.01 plate for metric rounding, and 0.00635 and
    // 0.0127 for imperial.
    double defaultWeldSize = imperialRounding ? 0.00635 : 0.004;
    double thickness = imperialRounding ? 0.0127 : 0.01;
    WeldDataCmdProp.WeldTypeCode webWeldType = WeldDataCmdProp.WeldTypeCode.DoubleFillet;
    WeldDataCmdProp.WeldTypeCode plateWeldType = WeldDataCmdProp.WeldTypeCode.DoubleFillet;
    IPlate gussetPlate = null;
    double newWebWeldSize = defaultWeldSize;
    double newNotWebWeldSize = defaultWeldSize;
    if (cleanup)
    {
      // The gusset is the first plate of this operation with part type 256; failing that, the part
      // selected in id 3 is used if it is a plate. It can still be null, and later lines then fall
      // back to memberPlate.
      gussetPlate = context.ConnectionModel.AllPlates?.Values?.FirstOrDefault<IPlate>(p => p.OperationId == currentOperationId && (int)p.PartType == 256) ?? (context.ConnectionModel.PartByOperationId(libData.ReadObject<SelectOpCmdProp>(3).ActualId) as IPlate);
      (IEnumerable<IWeld> Web, IEnumerable<IWeld> NotWeb) weldsForOperationAndMember = SyneLin.Connections.Commands.ConnectedBeamTools.GetWeldsForOperationAndMember(context.ConnectionModel, currentOperationId, memberBeam, false);
      IEnumerable<IWeld> web = weldsForOperationAndMember.Web;
      IEnumerable<IWeld> notWeb = weldsForOperationAndMember.NotWeb;
      (double calculatedWebSize, double calculatedNotWebSize) = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, web, notWeb);
      newWebWeldSize = calculatedWebSize;
      newNotWebWeldSize = calculatedNotWebSize;
      IEnumerable<IWeld> weldList = web?.Union<IWeld>(notWeb);
      // Every member weld, web or not, receives the web size.
      weldList?.ForEach<IWeld>(w => w.Size = newWebWeldSize);
      IWeld firstWeld = weldList?.FirstOrDefault<IWeld>();
      // The weld type is taken from the first weld only when its numeric value is a defined
      // WeldTypeCode. With no welds, or an unknown type, the written size becomes 0 and the type
      // NotSpecified.
      if (firstWeld != null && System.Enum.IsDefined(typeof (WeldDataCmdProp.WeldTypeCode), (int)firstWeld.WeldType))
      {
        webWeldType = (WeldDataCmdProp.WeldTypeCode)firstWeld.WeldType;
      }
      else
      {
        newWebWeldSize = 0.0;
        webWeldType = WeldDataCmdProp.WeldTypeCode.NotSpecified;
      }
      // Welds on the gusset plate are sized in a second pass with a single group. Its result
      // replaces the non-web size from the first pass and is applied to those welds.
      IEnumerable<IWeld> plateWelds = SyneLin.Connections.Commands.ConnectedBeamTools.GetWeldsForOperationAndMember(context.ConnectionModel, currentOperationId, gussetPlate, true).Web;
      (newNotWebWeldSize, double _) = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, plateWelds, null);
      plateWelds?.ForEach<IWeld>(w => w.Size = newNotWebWeldSize);
      IWeld firstPlateWeld = plateWelds?.FirstOrDefault<IWeld>();
      if (firstPlateWeld != null && System.Enum.IsDefined(typeof (WeldDataCmdProp.WeldTypeCode), (int)firstPlateWeld.WeldType))
      {
        plateWeldType = (WeldDataCmdProp.WeldTypeCode)firstPlateWeld.WeldType;
      }
      else
      {
        newNotWebWeldSize = 0.0;
        plateWeldType = WeldDataCmdProp.WeldTypeCode.NotSpecified;
      }
      // Thickness is rounded up to the plate-thickness precision. A missing plate or a zero
      // thickness gives 0.012 (metric) or 0.0127 (imperial); the metric value here differs from
      // the 0.01 used when cleanup is false. The rounded value is written back to the model plate.
      thickness = gussetPlate != null && gussetPlate.Thickness != 0.0 ? Rounding.Mround2(gussetPlate.Thickness, pDSettings.PrecisionRoundingPltThickness, "up") : (imperialRounding ? 0.0127 : 0.012);
      if (gussetPlate != null)
        gussetPlate.Thickness = thickness;
    }
    // Both weld properties take the gusset plate as their reference part, or the member plate when
    // no gusset was found.
    libData.WriteWeld(webWeldType, newWebWeldSize, gussetPlate ?? memberPlate, connectionDataContract, 105);
    libData.WriteWeld(plateWeldType, newNotWebWeldSize, gussetPlate ?? memberPlate, connectionDataContract, 25);
    libData.WritePlateThickness(thickness, 151);
    // Material falls back to the member plate's material. memberPlate cannot be null here because
    // of the earlier return.
    libData.WriteMaterial(gussetPlate?.Material ?? memberPlate.Material, 150);
  }

  /// <summary>
  /// Seeds a new gusset. It picks the connected member and bottom object from this operation's
  /// beams, sets a one-row bolt layout, chooses welded or bolted from the manufacturing preference,
  /// and sets alignment and notch from the member's section. It finishes with
  /// CleanUpDefaultValues(cleanup: false).
  /// </summary>
  public override void InitializeOperation(
    LibItemData libData,
    ConnectionCmdData cmdData,
    IConnectionEditorContext context,
    IPDSettings pDSettings)
  {
    GussetData gussetData = cmdData as GussetData;
    int currentOperationId = GetOperationID(libData);
    List<IConnectedBeam> list = context.ConnectionModel.Beams.Values.Where<IConnectedBeam>(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId)).ToList<IConnectedBeam>();
    // Ended (non-continuous) and continuous beams are each ordered by operation id, so the lowest
    // id is picked first.
    IOrderedEnumerable<IConnectedBeam> endedBeams = list.Where<IConnectedBeam>(b => !SyneLin.Connections.Commands.ConnectedBeamTools.IsContinuous(b)).OrderBy<IConnectedBeam, int>(x => x.OperationId);
    // A non-tube ended beam is preferred; a tube is chosen only when every ended beam is a tube.
    IConnectedBeam firstended = endedBeams != null ? endedBeams.FirstOrDefault<IConnectedBeam>(b => !b.IsTube()) : null;
    if (firstended == null)
      firstended = endedBeams != null ? endedBeams.FirstOrDefault<IConnectedBeam>() : null;
    IOrderedEnumerable<IConnectedBeam> continuousBeams = list.Where<IConnectedBeam>(b => SyneLin.Connections.Commands.ConnectedBeamTools.IsContinuous(b)).OrderBy<IConnectedBeam, int>(x => x.OperationId);
    IConnectedBeam firstContinuous = continuousBeams != null ? continuousBeams.FirstOrDefault<IConnectedBeam>() : null;
    SelectOpCmdProp connectedMember = libData.ReadObject<SelectOpCmdProp>(1);
    // The member is the first ended beam, otherwise the first continuous beam; with neither, the
    // id read from property 1 stays unchanged. Example: ended beams 2 (a tube) and 3 with
    // continuous beam 1 give member 3.
    if (firstended != null)
      connectedMember.ActualId = firstended.OperationId;
    else if (firstContinuous != null)
      connectedMember.ActualId = firstContinuous.OperationId;
    libData.WriteObject<SelectOpCmdProp>(1, new SelectOpCmdProp()
    {
      ActualId = connectedMember.ActualId
    });
    SelectOpCmdWithFilterSwitchProp bottomSelection = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>(29);
    // Choice of bottom object: a single beam is its own bottom, all-continuous takes another
    // continuous beam, all-ended takes another ended beam, and a mix takes the first continuous
    // beam. In the example above (member 3, continuous beam 1), the mix rule gives bottom 1.
    if (list.Count == 1)
    {
      bottomSelection.ActualId = connectedMember.ActualId;
    }
    else if (continuousBeams.Count<IConnectedBeam>() == list.Count)
    {
      IConnectedBeam otherContinuous = continuousBeams.FirstOrDefault<IConnectedBeam>(b => b.OperationId != firstContinuous.OperationId);
      bottomSelection.ActualId = otherContinuous.OperationId;
    }
    else if (endedBeams.Count<IConnectedBeam>() == list.Count)
    {
      IConnectedBeam otherEnded = endedBeams.FirstOrDefault<IConnectedBeam>(b => b.OperationId != firstended.OperationId);
      bottomSelection.ActualId = otherEnded.OperationId;
    }
    else
      bottomSelection.ActualId = firstContinuous.OperationId;
    // The chosen id is turned into a beam path and stored into id 29 through
    // WriteBeamOrPlateSelection.
    string beamPath = LibCmdTools.GetBeamPath(bottomSelection.ActualId, context);
    LibCmdTools.WriteBeamOrPlateSelection(libData, context, beamPath, 29, bottomSelection);
    // Sets one bolt row at offset 0 and one column at 2 inches (0.0508 m) for imperial rounding,
    // or 0.05 m otherwise. boltsData3.FromCM then copies this layout into the bolt properties.
    double inch = 0.0254;
    List<ValueCount> rowValues = new List<ValueCount>();
    List<ValueCount> colValues = new List<ValueCount>();
    rowValues.Add(ValueCount.Create(0.0));
    if (pDSettings.PreferredRounding == PreferredRounding.Imperial)
      colValues.Add(ValueCount.Create(2.0 * inch));
    else
      colValues.Add(ValueCount.Create(0.05));
    gussetData.Fastening.Rows = NumberGroups.Create(rowValues);
    gussetData.Fastening.Cols = NumberGroups.Create(colValues);
    GussetLibCmd3.boltsData3.FromCM(libData, gussetData.Fastening, context);
    // Any preference other than Welded yields Bolted.
    ConnectionType connectionType = pDSettings.ManufacturingPreference == ManufacturingPreference.Welded ? ConnectionType.Welded : ConnectionType.Bolted;
    libData.WriteEnum<ConnectionType>(23, connectionType);
    IConnectedBeam connectedBeam = list.Find(b => b.OperationId == connectedMember.ActualId);
    if (connectedBeam != null)
    {
      // Members for which IsWingel() or IsU() is true are aligned Left with no notch. Other
      // members are centred, notched on both sides when welded, and unnotched when bolted.
      if (connectedBeam.IsWingel() || connectedBeam.IsU())
      {
        libData.WriteEnum<PositionCode>(21, PositionCode.Left);
        libData.WriteEnum<GussetNotchType>(22, GussetNotchType.No);
      }
      else
      {
        libData.WriteEnum<PositionCode>(21, PositionCode.Centre);
        switch (connectionType)
        {
          case ConnectionType.Bolted:
            libData.WriteEnum<GussetNotchType>(22, GussetNotchType.No);
            break;
          case ConnectionType.Welded:
            libData.WriteEnum<GussetNotchType>(22, GussetNotchType.Both);
            break;
        }
      }
    }
    // The notch gap always starts at 0.
    libData.WriteDouble(26, 0.0);
    // With cleanup false, only the fixed default weld sizes, thickness and material are written;
    // model welds and plates are not changed.
    this.CleanUpDefaultValues(libData, context, pDSettings, false);
  }

  /// <summary>
  /// Fills ret with the hidden-property flags (a true entry in UnVisibility) and the selection
  /// filters for the current values. Returns false with ret.Message set when the plate or weld
  /// sub-library reports an error. Otherwise it returns true with ret.ResData set to the data.
  /// </summary>
  public override bool MyValidate(
    bool initialize,
    LibItemData data,
    IConnectionEditorContext context,
    ValidateResult ret)
  {
    bool recalcMembers = false;
    SelectOpCmdProp currentSelect = data.ReadObject<SelectOpCmdProp>(1);
    int currentOperationId = GetOperationID(data);
    // Beams whose operation id has the 1073741824 bit set are passed as an extra list to the
    // member filter.
    IEnumerable<SelectOpCmdProp> list = context.ConnectionModel.Beams.Values.Where<IConnectedBeam>(b => (b.OperationId & 1073741824) > 0).Select<IConnectedBeam, SelectOpCmdProp>(b => new SelectOpCmdProp()
    {
      ActualId = b.OperationId
    });
    LibCmdTools.SetFilterForBeam<SelectOpCmdProp>(data, context, currentOperationId, ret, currentSelect, 1, true, list);
    PositionCode positionCode = data.ReadEnum<PositionCode>(21);
    // Left or Right alignment hides both the notch and the notch gap. Centre alignment hides only
    // the gap, and only when there is no notch.
    if (positionCode == PositionCode.Left || positionCode == PositionCode.Right)
    {
      ret.UnVisibility[22] = new bool?(true);
      ret.UnVisibility[26] = new bool?(true);
    }
    else if (data.ReadEnum<GussetNotchType>(22) == GussetNotchType.No)
      ret.UnVisibility[26] = new bool?(true);
    // The plate weld is hidden here and shown again only in the NewPlate branch.
    ret.UnVisibility[25] = new bool?(true);
    ConnectedToType connectedTo = data.ReadEnum<ConnectedToType>(2);
    switch (connectedTo)
    {
      // The NewPlate mode hides the existing-plate selectors (3, 4, 5, 28) and ids 7 to 12, so the
      // bottom and side objects are edited only through 29 and 30.
      case ConnectedToType.NewPlate:
        ret.UnVisibility[3] = new bool?(true);
        ret.UnVisibility[4] = new bool?(true);
        ret.UnVisibility[5] = new bool?(true);
        ret.UnVisibility[28] = new bool?(true);
        ret.UnVisibility[7] = new bool?(true);
        ret.UnVisibility[8] = new bool?(true);
        ret.UnVisibility[9] = new bool?(true);
        ret.UnVisibility[10] = new bool?(true);
        ret.UnVisibility[11] = new bool?(true);
        ret.UnVisibility[12] = new bool?(true);
        SelectOpCmdWithFilterSwitchProp propFilter1 = data.ReadObject<SelectOpCmdWithFilterSwitchProp>(29);
        SelectOpCmdWithFilterSwitchProp propFilter2 = data.ReadObject<SelectOpCmdWithFilterSwitchProp>(30);
        // Each of ids 29 and 30 is filtered to beams or to plates according to its own switch.
        if (propFilter1.PartType == RequiredPartType.Beam)
          LibCmdTools.SetFilterForBeam<SelectOpCmdWithFilterSwitchProp>(data, context, currentOperationId, ret, propFilter1, 29);
        else
          LibCmdTools.SetFilterForPlate<SelectOpCmdWithFilterSwitchProp>(data, context, currentOperationId, ret, propFilter1, 29);
        // A side object of type None hides the shape and its D1 and D2 parameters. This matches
        // ToCM, which forces a rectangular shape in that case.
        if (propFilter2.PartType == RequiredPartType.Beam)
        {
          LibCmdTools.SetFilterForBeam<SelectOpCmdWithFilterSwitchProp>(data, context, currentOperationId, ret, propFilter2, 30);
          WriteVisibility(ret.UnVisibility, 15, new bool?(true));
        }
        else if (propFilter2.PartType == RequiredPartType.Plate)
        {
          LibCmdTools.SetFilterForPlate<SelectOpCmdWithFilterSwitchProp>(data, context, currentOperationId, ret, propFilter2, 30);
          WriteVisibility(ret.UnVisibility, 15, new bool?(true));
        }
        else
        {
          ret.UnVisibility[16] = new bool?(true);
          ret.UnVisibility[17] = new bool?(true);
          ret.UnVisibility[18] = new bool?(true);
        }
        // D1 and D2 are shown only for the shape Other.
        if (data.ReadEnum<PlateShapeCode>(16) != PlateShapeCode.Other)
        {
          ret.UnVisibility[17] = new bool?(true);
          ret.UnVisibility[18] = new bool?(true);
        }
        ret.UnVisibility[25] = new bool?(false);
        // A plate sub-library error stops validation before the weld or bolt checks run.
        string errTmp = GussetLibCmd3.basicPlateData.MyValidate(initialize, data, context, ret, ref recalcMembers);
        if (!string.IsNullOrEmpty(errTmp))
        {
          ret.Message = errTmp;
          return false;
        }
        break;
      // The ExistingPlate mode hides the whole plate group, all plate sub-library ids, and ids 4
      // and 5. Id 3 offers only the model plates parallel to the member's direction toward the
      // connection; when none qualify, id 3 gets no filter.
      case ConnectedToType.ExistingPlate:
        LibCmdTools.SetVisibilityFor<GussetLibCmd3.myID>(plateEnums, new bool?(true), ret.UnVisibility);
        LibCmdTools.SetVisibilityForAll<PlateDataSubLib.myID>(new bool?(true), ret.UnVisibility, 0);
        ret.UnVisibility[4] = new bool?(true);
        ret.UnVisibility[5] = new bool?(true);
        if (currentSelect.ActualId > 0)
        {
          IConnectedBeam connectedBeam = context.ConnectionModel.BeamByOperationId(currentSelect.ActualId);
          if (connectedBeam != null)
          {
            if (ConnectionModelTools.GetParallelPlatesToVector(context.ConnectionModel.Parts.Values.OfType<IPlate>(), connectedBeam.GetToConnectionDir().Direction, out List<IPlate> parallelPlates, AngleTolerance))
            {
              SelectOpCmdProp propFilter = data.ReadObject<SelectOpCmdProp>(3);
              LibCmdTools.SetFilterForPlate<SelectOpCmdProp>(data, context, currentOperationId, ret, propFilter, 3, parallelPlates, false);
            }
            // Id 28 lists the member's own plates, excluding part type 2048, after a no-plate
            // entry.
            GussetLibCmd3.SetConnectedBeamPlates(data, context, currentOperationId, ret, 28, GussetLibCmd3.GetConnectedBeamPlates(connectedBeam));
          }
        }
        break;
      // The PlateOfConnected mode hides id 3 and filters id 4 to beams, passing the member
      // selection along. Id 5 offers the other beam's plates that are parallel to the member's
      // direction.
      case ConnectedToType.PlateOfConnected:
        LibCmdTools.SetVisibilityFor<GussetLibCmd3.myID>(plateEnums, new bool?(true), ret.UnVisibility);
        LibCmdTools.SetVisibilityForAll<PlateDataSubLib.myID>(new bool?(true), ret.UnVisibility, 0);
        ret.UnVisibility[3] = new bool?(true);
        SelectOpCmdProp connectedBeamOpSelect = data.ReadObject<SelectOpCmdProp>(4);
        LibCmdTools.SetFilterForBeam<SelectOpCmdProp>(data, context, currentOperationId, ret, connectedBeamOpSelect, 4, true, currentSelect);
        if (currentSelect.ActualId > 0 && connectedBeamOpSelect.ActualId > 0)
        {
          IConnectedBeam connectedBeam1 = context.ConnectionModel.BeamByOperationId(currentSelect.ActualId);
          if (connectedBeam1 != null)
          {
            IConnectedBeam connectedBeam2 = context.ConnectionModel.BeamByOperationId(connectedBeamOpSelect.ActualId);
            if (connectedBeam2 != null && ConnectionModelTools.GetParallelPlatesToVector(connectedBeam2.Plates.Values, connectedBeam1.GetToConnectionDir().Direction, out List<IPlate> memberParallelPlates, AngleTolerance))
              LibCommandItem<GussetData>.SetPlateOfBeamFiltering(data, ret, 5, memberParallelPlates, 1, false, 0);
            GussetLibCmd3.SetConnectedBeamPlates(data, context, currentOperationId, ret, 28, GussetLibCmd3.GetConnectedBeamPlates(connectedBeam1));
          }
        }
        break;
      default:
        // Any other ConnectedTo value throws.
        throw new NotImplementedException();
    }
    // A welded connection hides all bolt properties and validates the welds, returning false on a
    // weld error.
    if (data.ReadEnum<ConnectionType>(23) == ConnectionType.Welded)
    {
      GussetLibCmd3.boltsData3.HideAll(ret.UnVisibility);
      string errTmp = GussetLibCmd3.weldData.MyValidate(initialize, data, context, ret, ref recalcMembers);
      if (!string.IsNullOrEmpty(errTmp))
      {
        ret.Message = errTmp;
        return false;
      }
    }
    else
    {
      // A bolted connection hides the welds. It also hides the weld group header unless the mode
      // is NewPlate, where the plate weld 25 is still shown under that header. Bolts are then
      // validated with plate sizes taken from the plates.
      GussetLibCmd3.weldData.SetVisibility(new bool?(true), data, ret.UnVisibility);
      if (connectedTo != ConnectedToType.NewPlate)
        ret.UnVisibility[27] = new bool?(true);
      PlateSizeMethodTypes platesSizeMethod = PlateSizeMethodTypes.AllFromPlates;
      GussetLibCmd3.boltsData3.MyValidate(initialize, data, context, ret, platesSizeMethod, ref recalcMembers, true);
    }
    // Version is always hidden.
    ret.UnVisibility[24] = new bool?(true);
    ret.ResData = data;
    return true;
  }

  /// <summary>
  /// Fills the combo for propId: entry 0 is the no-plate choice, and plate i gets id i + 100, named
  /// by its part type and sequence. Example: three plates give ids 0, 100, 101 and 102.
  /// </summary>
  private static void SetConnectedBeamPlates(
    LibItemData data,
    IConnectionEditorContext context,
    int currentOperationId,
    ValidateResult ret,
    int propId,
    IList<IPlate> plates)
  {
    FilterSelectOpCmdProp instance = FilterSelectOpCmdProp.Default;
    instance.List.Add(new FilterSelectOpCmdProp.Rec()
    {
      Id = 0,
      Name = Properties.Resources.NoPlate
    });
    for (int index = 0; index < plates.Count; ++index)
    {
      IPlate plate = plates[index];
      instance.List.Add(new FilterSelectOpCmdProp.Rec()
      {
        Id = index + 100,
        Name = SyneLin.Connections.Commands.ConnectedBeamTools.GetPartTypeNameWithSequence(plate)
      });
    }
    ret.SetFiltering<FilterSelectOpCmdProp>(propId, instance);
  }

  /// <summary>
  /// Reverses SetConnectedBeamPlates. An id of 0 or less, or one whose index falls past the end of
  /// the list, gives null; 101 gives plates[1].
  /// </summary>
  private static IPlate GetConnectedBeamPlate(
    LibItemData data,
    IConnectionEditorContext context,
    int propId,
    IList<IPlate> plates)
  {
    SelectOpCmdProp selectOpCmdProp = data.ReadObject<SelectOpCmdProp>(propId);
    return selectOpCmdProp == null || selectOpCmdProp.ActualId <= 0 || selectOpCmdProp.ActualId - 100 >= plates.Count ? null : plates[selectOpCmdProp.ActualId - 100];
  }

  /// <summary>
  /// Leaves out plates of part type 2048, so the +100 ids depend on the beam's plate order after
  /// that removal. A null beam gives an empty list.
  /// </summary>
  private static IList<IPlate> GetConnectedBeamPlates(IConnectedBeam beam)
  {
    return beam != null ? beam.Plates.Values.Where<IPlate>(p => (int)p.PartType != 2048).ToArray<IPlate>() : new List<IPlate>();
  }

  /// <summary>
  /// Parses a plate-of-beam path, finds that plate by Id in the beam's filtered plate list, and
  /// stores its index plus PlateInxShift in id 28. An unparsable path or an unknown plate leaves id
  /// 28 untouched.
  /// </summary>
  private static void WriteConnectedBeamPlate(LibItemData libData, IConnectionEditorContext context, string path)
  {
    if (!ConnectionTemplatesTools.ParsePlateOfBeam(path, out int beamOperationId, out int plateId))
      return;
    IList<IPlate> plates = GussetLibCmd3.GetConnectedBeamPlates(context.ConnectionModel.BeamByOperationId(beamOperationId));
    for (int index = 0; index < plates.Count; ++index)
    {
      if (plates[index].Id == plateId)
      {
        libData.WriteObject<SelectOpCmdProp>(28, new SelectOpCmdProp() { ActualId = index + PlateInxShift });
        return;
      }
    }
  }

  /// <summary>
  /// No stored data is changed, whatever the global version.
  /// </summary>
  public override void VersionUpdate(LibItemData libData, int globalVersion)
  {
  }

  /// <summary>
  /// Loads GussetData into the property store. It marks Version 1 and stores the connected member,
  /// then fills the mode-specific ids. Finally it writes the shared gap, alignment, notch,
  /// connection type, weld and bolt sections.
  /// </summary>
  public override void FromCM(
    LibItemData libData,
    GussetData cmdData,
    IConnectionEditorContext context)
  {
    libData.WriteInt(24, 1);
    libData.WriteObject<SelectOpCmdProp>(1, new SelectOpCmdProp()
    {
      ActualId = LibCommandItem<GussetData>.ParseBeamPath(cmdData.ConnectedMemberPath, context)
    });
    libData.WriteEnum<ConnectedToType>(2, cmdData.ConnectedTo);
    switch (cmdData.ConnectedTo)
    {
      case ConnectedToType.NewPlate:
        // The NewPlate mode writes the bottom and side objects twice: as a type plus beam or plate
        // ids in 7 to 12, and as switch selections in 29 and 30. ToCM reads only 29 and 30.
        LibCmdTools.WriteBeamOrPlateOperationId(libData, context, cmdData.BottomObjectPath, 8, 9, 7);
        LibCmdTools.WriteBeamOrPlateOperationId(libData, context, cmdData.SideObjectPath, 11, 12, 10);
        SelectOpCmdWithFilterSwitchProp bottomSelection = new SelectOpCmdWithFilterSwitchProp();
        LibCmdTools.WriteBeamOrPlateSelection(libData, context, cmdData.BottomObjectPath, 29, bottomSelection);
        SelectOpCmdWithFilterSwitchProp sideSelection = new SelectOpCmdWithFilterSwitchProp();
        LibCmdTools.WriteBeamOrPlateSelection(libData, context, cmdData.SideObjectPath, 30, sideSelection);
        GussetLibCmd3.basicPlateData.FromCM(libData, cmdData, context);
        libData.WriteDouble(13, cmdData.PlateWidth);
        libData.WriteDouble(14, cmdData.PlateHeight);
        libData.WriteDouble(15, cmdData.PlatePositionX);
        libData.WriteEnum<PlateShapeCode>(16, cmdData.PlateShapeCode);
        libData.WriteDouble(17, cmdData.PlateShapeParam1);
        libData.WriteDouble(18, cmdData.PlateShapeParam2);
        // The plate weld is written only when present; otherwise id 25 keeps its earlier value.
        // The weld type is cast directly to WeldDataCmdProp.WeldTypeCode.
        if (cmdData.PlateWeld != null)
        {
          MaterialMprlData materialMprlData = ParseMaterial(cmdData.PlateWeld.WeldMaterialName, context.DataWs);
          WeldDataCmdProp plateWeld = new WeldDataCmdProp()
          {
            WeldType = (WeldDataCmdProp.WeldTypeCode)cmdData.PlateWeld.WeldType,
            Size = cmdData.PlateWeld.Size,
            Material = materialMprlData
          };
          libData.WriteObject<WeldDataCmdProp>(25, plateWeld);
        }
        break;
      case ConnectedToType.ExistingPlate:
        int operationId = ConnectionTemplatesTools.ParseBeamOperationId(cmdData.ConnectedMemberPath);
        if (operationId > 0)
        {
          IConnectedBeam connectedBeam = context.ConnectionModel.BeamByOperationId(operationId);
          if (connectedBeam != null)
          {
            List<IPlate> parallelPlatesToVector;
            // Matching uses the AngleTolerance used when the form validates and when ToCM reads
            // back. The plate is only written when it is in the parallel set.
            if (ConnectionModelTools.GetParallelPlatesToVector(context.ConnectionModel.Parts.Values.OfType<IPlate>(), connectedBeam.GetToConnectionDir().Direction, out parallelPlatesToVector, AngleTolerance))
            {
              // Id 3 receives the combined identifier that GetIdentifier builds from the part's
              // operation id and sub id.
              ConnectionTemplatesTools.ParsePartOperationId(cmdData.ConnectedToPlatePath, out uint partOperationId, out uint _);
              IConnectionPart connectionPart = context.ConnectionModel.PartByOperationId((int) partOperationId);
              if (parallelPlatesToVector.Contains<IConnectionPart>(connectionPart))
                libData.WriteObject<SelectOpCmdProp>(3, new SelectOpCmdProp()
                {
                  ActualId = (int) ConnectionModelTools.GetIdentifier((uint) connectionPart.OperationId, (uint) connectionPart.OperationSubId)
                });
            }
          }
        }
        // The member's own plate (id 28) is written whenever ConnectedPlatePath parses,
        // independent of the block above.
        GussetLibCmd3.WriteConnectedBeamPlate(libData, context, cmdData.ConnectedPlatePath);
        break;
      case ConnectedToType.PlateOfConnected:
        // Id 4 holds the other beam's operation id, taken from the plate-of-beam path. Id 5 holds
        // the plate's 1-based position in that beam's parallel-plate list; for example, the third
        // parallel plate is stored as 3.
        int operationId1 = ConnectionTemplatesTools.ParseBeamOperationId(cmdData.ConnectedMemberPath);
        if (operationId1 > 0)
        {
          int operationId2;
          int partOperationId;
          ConnectionTemplatesTools.ParsePlateOfBeam(cmdData.ConnectedToPlatePath, out operationId2, out partOperationId);
          libData.WriteObject<SelectOpCmdProp>(4, new SelectOpCmdProp()
          {
            ActualId = operationId2
          });
          IConnectedBeam connectedBeam1 = context.ConnectionModel.BeamByOperationId(operationId1);
          if (connectedBeam1 != null)
          {
            IConnectedBeam connectedBeam2 = context.ConnectionModel.BeamByOperationId(operationId2);
            List<IPlate> parallelPlatesToVector;
            if (connectedBeam2 != null && ConnectionModelTools.GetParallelPlatesToVector(connectedBeam2.Plates.Values, connectedBeam1.GetToConnectionDir().Direction, out parallelPlatesToVector, 0.08715574274765818))
            {
              // A plate that is not in the beam's dictionary gives IndexOf -1, and then nothing is
              // written to id 5.
              connectedBeam2.Plates.TryGetValue(partOperationId, out IPlate plate);
              int plateIndex = parallelPlatesToVector.IndexOf(plate);
              if (plateIndex >= 0)
              {
                libData.WriteObject<SelectOpCmdProp>(5, new SelectOpCmdProp()
                {
                  ActualId = plateIndex + 1
                });
              }
            }
          }
        }
        GussetLibCmd3.WriteConnectedBeamPlate(libData, context, cmdData.ConnectedPlatePath);
        break;
      default:
        throw new NotImplementedException();
    }
    // These shared connection fields are written for every mode.
    libData.WriteDouble(20, cmdData.ConnectionGap);
    libData.WriteEnum<PositionCode>(21, cmdData.ConnectionAlignment);
    libData.WriteEnum<GussetNotchType>(22, cmdData.ConnectionNotch);
    libData.WriteDouble(26, cmdData.ConnectionNotchGap);
    libData.WriteEnum<ConnectionType>(23, cmdData.ConnectionType);
    GussetLibCmd3.weldData.FromCM(libData, cmdData.Weld, context);
    GussetLibCmd3.boltsData3.FromCM(libData, cmdData.Fastening, context);
  }

  /// <summary>
  /// Saves the property store back to GussetData, inverting FromCM. Only the fields of the selected
  /// mode are assigned, so paths belonging to other modes keep whatever cmdData already held.
  /// </summary>
  public override void ToCM(GussetData cmdData, LibItemData libData, IConnectionEditorContext context)
  {
    SelectOpCmdProp connectedMember = libData.ReadObject<SelectOpCmdProp>(1);
    // GetBeamPathOrNull lets an unselected member produce a null path.
    cmdData.ConnectedMemberPath = LibCmdTools.GetBeamPathOrNull(connectedMember.ActualId, context);
    cmdData.ConnectedTo = libData.ReadEnum<ConnectedToType>(2);
    switch (cmdData.ConnectedTo)
    {
      case ConnectedToType.NewPlate:
        SelectOpCmdWithFilterSwitchProp bottomSelection = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>(29);
        // Bottom and side paths come from the 29 and 30 selections only; ids 7 to 12 are not read.
        cmdData.BottomObjectPath = LibCmdTools.GetObjectPath(context, bottomSelection.ActualId, bottomSelection.ActualId, bottomSelection.PartType);
        SelectOpCmdWithFilterSwitchProp sideSelection = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>(30);
        cmdData.SideObjectPath = LibCmdTools.GetObjectPath(context, sideSelection.ActualId, sideSelection.ActualId, sideSelection.PartType);
        GussetLibCmd3.basicPlateData.ToCM(cmdData, libData, context);
        cmdData.PlateWidth = libData.ReadDouble(13);
        cmdData.PlateHeight = libData.ReadDouble(14);
        cmdData.PlatePositionX = libData.ReadDouble(15);
        cmdData.PlateShapeCode = libData.ReadEnum<PlateShapeCode>(16);
        cmdData.PlateShapeParam1 = libData.ReadDouble(17);
        cmdData.PlateShapeParam2 = libData.ReadDouble(18);
        WeldDataCmdProp weld = libData.ReadObject<WeldDataCmdProp>(25);
        LibCmdTools.WeldToCM(weld, cmdData.PlateWeld, context.DataWs.HeaderData.DesignCode);
        // With no side object, the shape is forced to Rectangular regardless of id 16.
        if (sideSelection.PartType == RequiredPartType.None)
          cmdData.PlateShapeCode = PlateShapeCode.Rectangular;
        break;
      case ConnectedToType.ExistingPlate:
        // ConnectedToPlatePath is set only when some plate is parallel to the member's direction.
        // ConnectedPlatePath is set only when id 28 names a plate in the member's filtered list.
        if (connectedMember.ActualId > 0)
        {
          IConnectedBeam connectedBeam = context.ConnectionModel.BeamByOperationId(connectedMember.ActualId);
          IEnumerable<IPlate> parts = context.ConnectionModel.Parts.Values.OfType<IPlate>();
          List<IPlate> parallelPlatesToVector;
          if (connectedBeam != null && ConnectionModelTools.GetParallelPlatesToVector(parts, connectedBeam.GetToConnectionDir().Direction, out parallelPlatesToVector, 0.08715574274765818))
          {
            int actualId = libData.ReadObject<SelectOpCmdProp>(3).ActualId;
            cmdData.ConnectedToPlatePath = LibCmdTools.GetPlatePath(actualId, context);
          }
          IPlate connectedBeamPlate = GussetLibCmd3.GetConnectedBeamPlate(libData, context, 28, GussetLibCmd3.GetConnectedBeamPlates(connectedBeam));
          if (connectedBeamPlate != null)
            cmdData.ConnectedPlatePath = LibCmdTools.GetPlateOfBeamPath(connectedMember.ActualId, connectedBeamPlate.Id, context);
        }
        break;
      case ConnectedToType.PlateOfConnected:
        SelectOpCmdProp memberSelect = libData.ReadObject<SelectOpCmdProp>(4);
        if (connectedMember.ActualId > 0 && memberSelect.ActualId > 0)
        {
          IConnectedBeam connectedBeam1 = context.ConnectionModel.BeamByOperationId(connectedMember.ActualId);
          IConnectedBeam connectedBeam2 = context.ConnectionModel.BeamByOperationId(memberSelect.ActualId);
          List<IPlate> parallelPlatesToVector;
          if (connectedBeam2 != null && connectedBeam1 != null && ConnectionModelTools.GetParallelPlatesToVector(connectedBeam2.Plates.Values, connectedBeam1.GetToConnectionDir().Direction, out parallelPlatesToVector, 0.08715574274765818))
          {
            // Id 5 is 1-based; values below 1 or beyond the parallel list leave
            // ConnectedToPlatePath unchanged.
            int index = libData.ReadObject<SelectOpCmdProp>(5).ActualId - 1;
            if (index >= 0 && index < parallelPlatesToVector.Count)
            {
              IPlate iplate = parallelPlatesToVector[index];
              cmdData.ConnectedToPlatePath = LibCmdTools.GetPlateOfBeamPath(memberSelect.ActualId, iplate.Id, context);
            }
          }
          IPlate connectedBeamPlate = GussetLibCmd3.GetConnectedBeamPlate(libData, context, 28, GussetLibCmd3.GetConnectedBeamPlates(connectedBeam1));
          if (connectedBeamPlate != null)
            cmdData.ConnectedPlatePath = LibCmdTools.GetPlateOfBeamPath(connectedMember.ActualId, connectedBeamPlate.Id, context);
        }
        break;
      default:
        throw new NotImplementedException();
    }
    // The shared connection fields are read for every mode.
    cmdData.ConnectionGap = libData.ReadDouble(20);
    cmdData.ConnectionAlignment = libData.ReadEnum<PositionCode>(21);
    cmdData.ConnectionNotch = libData.ReadEnum<GussetNotchType>(22);
    cmdData.ConnectionNotchGap = libData.ReadDouble(26);
    cmdData.ConnectionType = libData.ReadEnum<ConnectionType>(23);
    GussetLibCmd3.weldData.ToCM(cmdData.Weld, libData, context);
    GussetLibCmd3.boltsData3.ToCM(cmdData.Fastening, libData, context);
  }

  /// <summary>
  /// Adds the two weld properties to the base map: member weld 105 and plate weld 25, each as a
  /// WeldDataCmdProp with the default part type.
  /// </summary>
  public override List<LibCommand.PropertyMapItem> GetPropertyMap()
  {
    List<LibCommand.PropertyMapItem> propertyMap = base.GetPropertyMap();
    propertyMap.Add(new LibCommand.PropertyMapItem()
    {
      PropertyID = 105,
      PartType = default(ConnectionPartType),
      PropertyType = typeof (WeldDataCmdProp)
    });
    propertyMap.Add(new LibCommand.PropertyMapItem()
    {
      PropertyID = 25,
      PartType = default(ConnectionPartType),
      PropertyType = typeof (WeldDataCmdProp)
    });
    return propertyMap;
  }

  /// <summary>
  /// The values are the property ids used by the define and by every read and write. They count
  /// from 0 in declaration order, so MainGroup is 0 and R2Entity is 30. Reordering the members
  /// changes the stored ids and the plateEnums window.
  /// </summary>
  public enum myID
  {
    MainGroup,
    ConnectedMember,
    ConnectedTo,
    Plate,
    Member,
    MemberPlate,
    PlateGroup,
    PlateBottomObjType,
    PlateBottomBeam,
    PlateBottomPlate,
    PlateSideObjType,
    PlateSideBeam,
    PlateSidePlate,
    PlateWidth,
    PlateHeight,
    PlatePositionX,
    PlateShapeCode,
    PlateShapeParam1,
    PlateShapeParam2,
    ConnectionGroup,
    ConnectionGap,
    ConnectionAlignment,
    ConnectionNotched,
    ConnectionType,
    Version,
    WeldDataPlate,
    ConnectionNotchGap,
    WeldGroup,
    ConnectedPlate,
    R1Entity,
    R2Entity,
  }
}
