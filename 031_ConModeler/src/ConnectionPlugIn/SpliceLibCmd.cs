/*
 * Defines the splice command in the connection library: it builds the parameter sheet, fills
 * defaults from the connection model, drives visibility and validation, migrates stored data from
 * older versions, and converts between the stored item data and the SpliceData command model in
 * both directions. Four static helpers (plate, weld and two connector sub-libraries) add their own
 * items in CreateMyDefine, and the other methods call them again for those items.
 * InitializeOperation picks the members, writes a starting bolt layout, and then calls
 * CleanUpDefaultValues with cleanup set to false. That call writes weld and thickness defaults
 * without changing any part in the model. MyValidate can overwrite stored choices, such as the
 * plate kind and connection type, so ToCM reads values that are already consistent.
 */
namespace ConModeler.ConnectionPlugIn
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Runtime.InteropServices;
  using System.Windows.Media.Media3D;
  using GALVENO;
  using CI.ApplicationSettings.PreDesign;
  using CI.Common;
  using CI.Geometry3D;
  using CI.Mathematics;
  using GALVENO.StructModel.Libraries.CrossSection;
  using ConModeler.ConnectionPlugIn.LibCommand;
  using SyneLin.Common;
  using SyneLin.Connections;
  using SyneLin.Connections.Commands;
  using SyneLin.Connections.Data;
  using SyneLin.Connections.Model;
  using SyneLin.Connections.Properties;
  using SyneLin.Connections.Tools;
  using SyneLin.OpenModel.Connection;
  using SyneLin.OpenModel.Parameters;
  using SyneLin.WsLib;
  using SyneLin.WsLibCssService;
  using Vector3D = System.Windows.Media.Media3D.Vector3D;

  /// <summary>
  /// Class SpliceLibCmd
  /// </summary>
  [Guid("57ec3f76-1c83-492e-b5b4-26973f28efe8")]
  public class SpliceLibCmd : LibCommandItem<SpliceData>
  {
    /// <summary>
    /// Item IDs that are read and written by raw number rather than through myID. They sit outside
    /// the 0 to 18 range of myID, so they cannot clash with it. They address items that the
    /// sub-library helpers register, so they have to stay in step with those helpers' IDs.
    /// </summary>
    private const int LongitudinalWeldID = 105;
    private const int PlateMaterialID = 150;
    private const int PlateThicknessID = 151;

    /// <summary>
    /// These helpers are static, so every SpliceLibCmd instance shares them and any state they
    /// hold. The boltsData items are always hidden in MyValidate; only boltsData3 drives the
    /// visible bolt layout.
    /// </summary>
    private static PlateDataSubLib basicPlateData = new PlateDataSubLib(0);
    private static WeldSubLibCmd weldData = new WeldSubLibCmd();
    private static ConnectorsSubLibCmd2 boltsData = new ConnectorsSubLibCmd2(new SyneLin.Common.UnitsProvider());
    private static ConnectorsSubLibCmd3 boltsData3 = new ConnectorsSubLibCmd3(PolarInputType.Interaxis, 0);

    /// <summary>
    /// Main group Splice
    /// </summary>
    public SpliceLibCmd(IConnectionEditorContextProvider contextProvider)
      : base(contextProvider, null)
    {
      // The units provider is created here only when the base constructor left it null, so later
      // calls such as ValidatePlateThickness always get a provider.
      if (myUnitsProvider == null)
      {
        myUnitsProvider = new UnitsProvider();
      }
    }

    /// <summary>
    /// Create my define Lib command
    /// </summary>
    internal override void CreateMyDefine(SyneLin.WsLib.LibItemDefine def)
    {
      // Jestliže vložím tady, pak se to proaltí i na Uživatelem personalizované default hodnoty v tab Nastavení
      DataContract.WizardSettings wizardSet = SyneLin.Common.SettingsStorage.ReadData<DataContract.WizardSettings>(null);

      // Without a context or workspace, rounding stays metric and the wizard settings are dropped,
      // so the transversal weld material defaults to null.
      PreferredRounding rounding = PreferredRounding.Metric;
      if (myContextProvider == null || myContextProvider.ActualContext.DataWs == null)
      {
        wizardSet = null;
      }
      else
      {
        SyneLin.WsLibCssService.CodeType codeType = myContextProvider.ActualContext.DataWs.HeaderData.DesignCode;
        // Stored wizard settings are reused only when they were saved for the current design code;
        // otherwise the defaults for that code are taken.
        if (wizardSet == null || codeType != wizardSet.DesignCode)
        {
          wizardSet = DataContract.WizardSettings.Default(codeType);
        }

        rounding = myContextProvider.ActualContext.Rounding;
      }

      def.AddGroupe((int)myID.MainGroup, Resources.CmdName_Splice);
      // The plain Member item stays in the definition even though MyValidate always hides it,
      // because UpdateToV17 still reads it from older data and merges it into MemberPlateEntity.
      def.AddObject(
          (int)myID.Member,
          Properties.Resources.Member,
          Properties.Resources.Cmd_Splice_MemberTT,
          new SelectOpCmdProp(),
          true,
          TypeUnit.NONE,
          null);

      // vstupní člen pro plošiny
      def.AddObject(
          (int)myID.MemberPlateEntity,
          Properties.Resources.Member,
          Properties.Resources.Cmd_Splice_MemberTT,
          new SelectOpCmdWithFilterSwitchProp() { PartType = RequiredPartType.Beam },
          true,
          TypeUnit.NONE,
          DataSerializer.WriteBIN(LibCmdDefines.BeamPlateLst, typeof(RequiredPartTypeDescritionArray)));
      // The second member is optional: an ActualId of 0 means no second member, and MyValidate
      // then leaves the connection free to use an existing plate.
      def.AddObject(
          (int)myID.Member2,
          Properties.Resources.Member + " 2",
          Properties.Resources.Cmd_Splice_MemberTT,
          new SelectOpCmdProp(),
          true,
          TypeUnit.NONE,
          null);
      // Holds an index into the member beam's plate list (GetPlatesOfBeam), not a plate operation
      // id; FromCM writes that index and UpdateToV17 combines it with Member.
      def.AddObject(
          (int)myID.ConnectedPlate,
          Properties.Resources.Guss_MemberPlates,
          Properties.Resources.Cmd_Splice_PlateTT,
          new SelectOpCmdProp(),
          true,
          TypeUnit.NONE,
          null);
      // New or Existing decides which group of items MyValidate shows and which branch FromCM and
      // ToCM take.
      def.AddEnum(
          (int)myID.IsNewSplicePlate,
          Properties.Resources.ConnectedTo,
          Properties.Resources.Cmd_Splice_ConnectedToTT,
          ConnectedToType.New,
          LibCmdDefines.DefConnectedToNewOrExistList);
      def.AddEnum(
          (int)myID.NewSplicePosition,
          Properties.Resources.Positions,
          Properties.Resources.Positions,
          PlateSideCode.Both,
          LibCmdDefines.PlateSidePlusMininusDefine);
      def.AddObject(
          (int)myID.ExistingSplicePlate,
          Properties.Resources.Guss_Plates,
          Properties.Resources.Cmd_Splice_ExistingPlateTT,
          new SelectOpCmdProp(),
          true,
          TypeUnit.NONE,
          null);
      // The plate sub-library items go here, between the existing-plate selection and B1.
      // CleanUpDefaultValues writes thickness and material through PlateThicknessID and
      // PlateMaterialID instead of through myID.
      basicPlateData.AddMyDefine(def, myContextProvider.ActualContext, myUnitsProvider);
      // Distances are stored in metres, so B1 and B2 start at 0.15 m snapped to the nearest
      // preferred size for the rounding mode; the offsets start at zero.
      def.AddDouble(
          (int)myID.B1,
          Properties.Resources.Cmd_Splice_B1,
          Properties.Resources.Cmd_Splice_B1TT,
          DefaultSizeHelper.GetClosestDefaultSize(0.15, rounding),
          TypeUnit.DISTANCE);
      def.AddDouble(
          (int)myID.B2,
          Properties.Resources.Cmd_Splice_B2,
          Properties.Resources.Cmd_Splice_B2TT,
          DefaultSizeHelper.GetClosestDefaultSize(0.15, rounding),
          TypeUnit.DISTANCE);
      def.AddDouble(
          (int)myID.Offset1,
          Properties.Resources.Cmd_Splice_Offset1,
          Properties.Resources.Cmd_Splice_Offset1TT,
          0d,
          TypeUnit.DISTANCE);
      def.AddDouble(
          (int)myID.Offset2,
          Properties.Resources.Cmd_Splice_Offset2,
          Properties.Resources.Cmd_Splice_Offset2TT,
          0d,
          TypeUnit.DISTANCE);
      def.AddBool((int)myID.SymmetricalConnectors, Properties.Resources.IsSymmetricalCaption, Properties.Resources.IsSymmetricalCaptionTT, true);
      // Bolted is the default, and MyValidate forces it back whenever two members are joined or a
      // new plate with a backing plate is used.
      def.AddEnum(
          (int)myID.ConnectionType,
          Properties.Resources.ConnectionType,
          Properties.Resources.Cmd_Splice_ConTypeTT,
          ConnectionType.Bolted,
          LibCmdDefines.DefConnectionTypeBoltWeld);
      def.AddBool(
          (int)myID.IsBackingPlate,
          Properties.Resources.Cmd_Splice_BackingPlate,
          Properties.Resources.Cmd_Splice_BackingPlateTT,
          false);
      // The thickness item is built from text in millimetres; FromCM writes it the same way, so
      // 0.015 m becomes "15.00".
      def.AddObject(
          (int)myID.BackingPlateThickness,
          Properties.Resources.ThicknessCaption,
          Properties.Resources.Cmd_Plt_ThicknessTT,
          SimpleCssFactory.Plate_T("0"),
          true,
          TypeUnit.DISTANCE);
      def.AddDouble(
          (int)myID.BackingPlateOffset,
          Properties.Resources.Cmd_Splice_BackingPlateOffset,
          Properties.Resources.Cmd_Splice_BackingPlateOffsetTT,
          0d,
          TypeUnit.DISTANCE);
      // The longitudinal weld is defined by the weld sub-library as a fillet. The transversal weld
      // is defined directly with size 0 and takes the wizard's welding material only when wizard
      // settings exist.
      weldData.AddMyDefine(
          def,
          WeldTypeCode.Fillet,
          Properties.Resources.Longitudinal,
          Properties.Resources.LongitudinalWeldTT,
          false,
          myContextProvider.ActualContext);
      def.AddObject(
          (int)myID.TransversalWeld,
          Properties.Resources.Transversal,
          Properties.Resources.TransversalWeldTT,
          new WeldDataCmdProp()
          {
            WeldType = WeldDataCmdProp.WeldTypeCode.Fillet,
            Size = 0,
            Material = wizardSet?.DefaultWeldingMaterial.IdMprl
          },
          true,
          TypeUnit.NONE,
          null);
      // Both connector helpers register items with an M12 default; MyValidate always hides the
      // first set.
      boltsData.AddMyDefine(
          def,
          Fastener.M12,
          rounding,
          null,
          null,
          false);
      boltsData3.AddMyDefine(
          def,
          Fastener.M12,
          rounding);
      // MyValidate always hides this item.
      def.AddInt((int)myID.Version, "Version", string.Empty); // Pro správné načítání verzí, ukládat jako 1 a načítat v command ve funkci VersionUpdate
    }

    /// <summary>
    /// Cleaning up default values
    /// </summary>
    public override void CleanUpDefaultValues(SyneLin.WsLib.LibItemData libData, IConnectionEditorContext context, IPDSettings pDSettings, bool cleanup = true)
    {
      // Without a context or workspace nothing is written.
      var d = context != null ? context.DataWs : null;
      if (d == null)
      {
        return;
      }

      var isImperial = pDSettings.PreferredRounding == PreferredRounding.Imperial;

      // Only beams that the current operation may use are kept, and the member plate is looked up
      // among them.
      int currentOperationId = this.GetOperationID(libData);
      List<IConnectedBeam> beams = context.ConnectionModel.Beams.Values.Where(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId)).ToList();

      // Only the beam part of the composite id is used: the plate taken is the first plate of that
      // beam, not the plate index stored in the id. If the beam is not in the filtered list or has
      // no plates, the method writes nothing.
      var member1 = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.MemberPlateEntity);

      int beamId = -1;
      int plateId_NotUsed = -1;
      LibCmdTools.ExtractBeamAndPlateOfBeamID(member1.ActualId, out beamId, out plateId_NotUsed);
      var plate = beams.Find(b => b.OperationId == beamId)?.Plates.Values.FirstOrDefault();

      if (plate != null)
      {
        // Fallbacks are 4 mm weld and 12 mm plate in metric, and 6.35 mm (1/4 in) weld and 12.7 mm
        // (1/2 in) plate in imperial.
        double splWeldSize = isImperial ? 6.35 / 1000 : 4.0 / 1000; // default Hodnota svaru mezi povrchem plechu a prutem
        double t2 = isImperial ? 12.7 / 1000 : 0.012; // Tloušťka plechu prvního členu
        double t3 = t2; // Tloušťka 2. plechu
        WeldDataCmdProp.WeldTypeCode common_weltT = WeldDataCmdProp.WeldTypeCode.Fillet;

        IPlate p1 = null;
        IPlate p2 = null;
        // When cleanup is false, as in the call from InitializeOperation, p1 and p2 stay null. A
        // fillet weld of the fallback size and the fallback thicknesses are then written, with the
        // material of the member's first plate, and no model part is changed.
        if (cleanup)
        {
          // For an existing plate, the selected plate is resolved through its path into beam and
          // part operation ids. For a new plate, it is the PrideZaPlate that this operation
          // created.
          if (libData.ReadEnum<ConnectedToType>((int)myID.IsNewSplicePlate) == ConnectedToType.Existing)
          {
            ConnectionTemplatesTools.ParsePartOperationId(LibCmdTools.GetPlatePath(libData.ReadObject<SelectOpCmdProp>((int)myID.ExistingSplicePlate).ActualId, context), out uint beamOpId, out uint partOpId);
            p1 = context.ConnectionModel.PartByOperationId(beamOpId, partOpId) as IPlate;
          }
          else
          {
            p1 = context.ConnectionModel.AllPlates?.Values?.FirstOrDefault(p => p.OperationId == currentOperationId && p.PartType == ConnectionPartType.PrideZaPlate);
          }

          // The backing plate is the BackingPlate part created by the same operation; it is null
          // when none exists.
          p2 = context.ConnectionModel.AllPlates?.Values?.FirstOrDefault(p => p.OperationId == currentOperationId && p.PartType == ConnectionPartType.BackingPlate);

          IEnumerable<IWeld> welds = ConnectedBeamTools.GetWeldsForOperationAndMember(context.ConnectionModel, currentOperationId, p1).Item1;

          (double, double) splWeldSizeTuple = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, welds);
          // Only the first value of the size tuple is used.
          splWeldSize = splWeldSizeTuple.Item1;

          // Pokud bylo v contextu nalezeno několik svarů, pise se první z nich
          welds?.ForEach(w => { w.Size = splWeldSize; });
          IWeld myWeld = welds != null ? welds.FirstOrDefault() : null;
          // The first weld's type is kept only if it is a value of WeldDataCmdProp.WeldTypeCode.
          // With no weld or an unknown type, the size becomes 0 and the type NotSpecified. For
          // example, an operation without welds writes a NotSpecified weld of size 0.
          if (myWeld != null && Enum.IsDefined(typeof(WeldDataCmdProp.WeldTypeCode), myWeld.WeldType))
          {
            common_weltT = myWeld.WeldType;
          }
          else
          {
            splWeldSize = 0;
            common_weltT = WeldDataCmdProp.WeldTypeCode.NotSpecified;
          }

          // A plate thickness is rounded up with the plate-thickness precision. A missing plate or
          // a zero thickness falls back to 12 mm or 12.7 mm. The rounded value is then written
          // back onto the model plate, so the model and the item data agree.
          t2 = p1 != null && p1.Thickness != 0d ? p1.Thickness.Mround2(pDSettings.PrecisionRoundingPltThickness, "up") : isImperial ? 12.7 / 1000 : 0.012;
          t3 = p2 != null && p2.Thickness != 0d ? p2.Thickness.Mround2(pDSettings.PrecisionRoundingPltThickness, "up") : isImperial ? 12.7 / 1000 : 0.012;
          if (p1 != null)
          {
            p1.Thickness = t2;
          }

          if (p2 != null)
          {
            p2.Thickness = t3;
          }
        }

        // zapiš defaulty svaru
        libData.WriteWeld(common_weltT, splWeldSize, p1 ?? plate, d, (int)myID.TransversalWeld);
        libData.WriteWeld(common_weltT, splWeldSize, p1 ?? plate, d, LongitudinalWeldID);

        // zapis tloušťku plechu členu
        libData.WritePlateThickness(t2, PlateThicknessID);
        // The PrideZaPlate thickness goes to PlateThicknessID and the backing plate thickness to
        // its own myID item, matching the mapping in GetPropertyMap.
        libData.WritePlateThickness(t3, (int)myID.BackingPlateThickness);
        // The material comes from p1 when found, otherwise from the member's first plate.
        libData.WriteMaterial(p1?.Material ?? plate.Material, PlateMaterialID);
      }
    }

    /// <summary>
    /// Initializing operation
    /// </summary>
    /// <param name="libData">libData</param>
    /// <param name="cmdData">ConnectionCmdData</param>
    public override void InitializeOperation(
        SyneLin.WsLib.LibItemData libData,
        ConnectionCmdData cmdData,
        IConnectionEditorContext context, IPDSettings pDSettings)
    {
      // Nastavení defaultů dle vývojářů
      SpliceData c = cmdData as SpliceData;

      // Only beams usable by this operation take part in choosing the members.
      int currentOperationId = this.GetOperationID(libData);
      List<IConnectedBeam> beams = context.ConnectionModel.Beams.Values.Where(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId)).ToList();

      // Member 1 is the ended (non-continuous) beam with the lowest operation id that is not a
      // tube; if all ended beams are tubes, it is the lowest ended beam.
      IConnectedBeam firstEnded =
          beams.Where(b => ConnectedBeamTools.IsContinuous(b) == false)
          .OrderBy(x => x.OperationId)
          .FirstOrDefault(b => b.IsTube() == false) ??
          beams.Where(b => ConnectedBeamTools.IsContinuous(b) == false)
              .OrderBy(x => x.OperationId)
              .FirstOrDefault();
      // This continuous beam is used only when no ended beam exists.
      IConnectedBeam newMember1_ = beams
          .Where(b => ConnectedBeamTools.IsContinuous(b) == true)
          .OrderBy(x => x.OperationId)
          .FirstOrDefault();

      // With no beams at all, the id stays 0 and FirstEndedBeam becomes null.
      int newMember1_Id = 0;
      if (firstEnded != null)
      {
        newMember1_Id = firstEnded.OperationId;
      }
      else if (newMember1_ != null)
      {
        newMember1_Id = newMember1_.OperationId;
      }

      // Despite its name, this can be a continuous beam when no ended beam exists.
      var FirstEndedBeam = beams.Find(b => b.OperationId == newMember1_Id);

      // Plates of the beam - SortedDictionary does not have IndexOf.
      IList<IPlate> platesOfBeam = LibCmdTools.GetPlatesOfBeam(FirstEndedBeam);

      // A plate of type Plate is preferred; otherwise the first plate of the beam is used.
      var plate = platesOfBeam?.FirstOrDefault(plt => plt.PartType == ConnectionPartType.Plate) ??
          platesOfBeam?.FirstOrDefault();

      // The composite id stores the plate's position in this list, the same list that ToCM and
      // MyValidate index. When the beam has no plate, the stored MemberPlateEntity is left as it
      // was.
      int index = platesOfBeam.IndexOf(plate);
      if (plate != null)
      {
        SelectOpCmdWithFilterSwitchProp member1 = new SelectOpCmdWithFilterSwitchProp()
        {
          ActualId = LibCmdTools.CreateCompositeID_BeamAndPlateOfBeam(newMember1_Id, index),
          PartType = RequiredPartType.Beam
        };
        libData.WriteObject((int)myID.MemberPlateEntity, member1);
      }

      SelectOpCmdWithFilterSwitchProp member2 = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.Member2);
      // The search for a second member runs only when an ended member exists and was chosen; when
      // no beam is non-continuous, member 2 is cleared.
      if (firstEnded != null && newMember1_Id == firstEnded.OperationId)
      {
        // Member 2 must be another ended beam with an equal cross-section type and a parallel
        // reference line (|dot| = 1 within 1e-10). The line joining the two connection points must
        // also run along member 1, so the beams meet end to end on one axis. For example, two
        // beams along X with connection points at (0,0,0) and (0.01,0,0) give both dots equal to 1
        // and match. The first match in operation-id order wins.
        CrossSectionType cs1 = FirstEndedBeam.CrossSection.CrossSectionType;
        Vector3D dir1 = FirstEndedBeam.ReferenceLine[0].GetDirection();
        StraightLine connectionLine1 = FirstEndedBeam.GetToConnectionDir();
        bool isFill = true;
        foreach (IConnectedBeam b in beams.Where(e => ConnectedBeamTools.IsContinuous(e) == false).OrderBy(x => x.OperationId))
        {
          if (b == FirstEndedBeam)
          {
            // original code preskakuje
            continue;
          }

          CrossSectionType cs2 = b.CrossSection.CrossSectionType;
          Vector3D dir2 = b.ReferenceLine[0].GetDirection();
          var connectionLine2 = b.GetToConnectionDir();
          var connectionDir = connectionLine1.Point.ToIndoPoint3D().Subtract(connectionLine2.Point.ToIndoPoint3D()).Normalize;
          double dot = Math.Abs(Vector3D.DotProduct(dir1, dir2));
          double dot2 = Math.Abs(Vector3D.DotProduct(connectionDir.ToMediaVector(), dir1));
          if (cs1.Equals(cs2) && Extension.IsEqual(dot, 1, 1e-10) && Extension.IsEqual(dot2, 1, 1e-10))
          {
            member2.ActualId = b.OperationId;
            isFill = false;
            break;
          }
        }

        if (isFill)
        {
          member2.ActualId = 0;
        }
      }
      else
      {
        member2.ActualId = 0;
      }

      // The value is written back as a plain SelectOpCmdProp, which is the type that MyValidate
      // and ToCM read for Member2.
      libData.WriteObject<SelectOpCmdProp>((int)myID.Member2, new SelectOpCmdProp() { ActualId = member2.ActualId });

      // nastavování vzdálenosti od konce
      List<ValueCount> vList = new List<ValueCount>();
      List<ValueCount> hList = new List<ValueCount>();
      if (pDSettings.PreferredRounding == PreferredRounding.Imperial)
      {
        vList.Add(ValueCount.Create(50.8 / 1000, 1));
        vList.Add(ValueCount.Create(-(101.6 / 1000), 1));
        hList.Add(ValueCount.Create(50.8 / 1000, 1));
        hList.Add(ValueCount.Create(50.8 / 1000, 1));
      }
      else
      {
        // for metric measures end distance shouldn't be "rounded" - because default should be default
        vList.Add(ValueCount.Create(50.0 / 1000, 1));
        vList.Add(ValueCount.Create(-(100.0 / 1000), 1));
        hList.Add(ValueCount.Create(50.0 / 1000, 1));
        hList.Add(ValueCount.Create(60.0 / 1000, 1));
      }

      c.Fastening.Rows = NumberGroups.Create(vList);
      c.Fastening.Cols = NumberGroups.Create(hList);

      // The layout reaches libData only through boltsData3.FromCM, so it must be set on
      // c.Fastening before this call.
      boltsData3.FromCM(libData, c.Fastening, context);

      // The false flag makes CleanUpDefaultValues write the fallback weld and thickness values
      // without reading or changing model parts.
      this.CleanUpDefaultValues(libData, context, pDSettings, false);
    }

    /// <summary>
    /// Validace is my command
    /// </summary>
    internal override bool MyValidate(bool initialize, SyneLin.WsLib.LibItemData data, IConnectionEditorContext context, ValidateResult ret)
    {
      LibCmdTools.SetVisibilityFor((int)myID.Version, true, ret.UnVisibility);

      // member choice, filter
      SelectOpCmdWithFilterSwitchProp member1 = data.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.MemberPlateEntity);
      int currentOperationId = this.GetOperationID(data);
      // The member 1 selection is limited to beams and plates of beams that this operation may
      // use.
      LibCmdTools.SetFilterForBeamAndPlateOfBeam(
          data,
          context,
          currentOperationId,
          ret,
          member1,
          (int)myID.MemberPlateEntity,
          true,
          true);
      int beamId = -1;
      int plateId = -1;
      // member1Plate is null when the beam or the plate index cannot be resolved, and the
      // existing-plate search below then does not run.
      LibCmdTools.ExtractBeamAndPlateOfBeamID(member1.ActualId, out beamId, out plateId);
      IPlate member1Plate = context.ConnectionModel.BeamByOperationId(beamId)?.GetIndexPlate(plateId);

      // member choice, filter
      SelectOpCmdProp member2 = data.ReadObject<SelectOpCmdProp>((int)myID.Member2);
      // Member 2 is filtered the same way, with member 1's beam id passed as an extra selection.
      LibCmdTools.SetFilterForBeam(
          data,
          context,
          currentOperationId,
          ret,
          member2,
          (int)myID.Member2,
          true,
          new SelectOpCmdProp() { ActualId = beamId });

      // Setting up visibility for whole command
      ret.UnVisibility[(int)myID.Member] = true; // Invisible original member
      ret.UnVisibility[(int)myID.ConnectedPlate] = true; // Invisible original ConnectedPlate
      ConnectedToType connectedTo = data.ReadEnum<ConnectedToType>((int)myID.IsNewSplicePlate);
      ConnectionType connectionType = data.ReadEnum<ConnectionType>((int)myID.ConnectionType);
      // A second member requires a new splice plate: a stored Existing value is replaced by New
      // and written back. Without a second member, the choice's visibility entry is set to false.
      if (member2.ActualId != 0)
      {
        ret.UnVisibility[(int)myID.IsNewSplicePlate] = null; // Visible
        if (connectedTo != ConnectedToType.New)
        {
          connectedTo = ConnectedToType.New;
          data.WriteEnum((int)myID.IsNewSplicePlate, connectedTo);
        }
      }
      else
      {
        ret.UnVisibility[(int)myID.IsNewSplicePlate] = false; // noVisible
      }

      // When two members are joined, or a new plate has a backing plate, the connection type is
      // forced to Bolted and written back. Welded therefore stays possible only for a single
      // member with a new plate and no backing plate, or with an existing plate.
      if (member2.ActualId != 0 || (connectedTo == ConnectedToType.New && data.ReadBool((int)myID.IsBackingPlate)))
      {
        ret.UnVisibility[(int)myID.ConnectionType] = null; // Visible
        if (connectionType != ConnectionType.Bolted)
        {
          connectionType = ConnectionType.Bolted;
          data.WriteEnum((int)myID.ConnectionType, connectionType);
        }
      }
      else
      {
        ret.UnVisibility[(int)myID.ConnectionType] = false; // No visible
      }

      // isHide hides the boltsData3 items and isFill hides the symmetrical option. By default,
      // bolts keep their visibility and the symmetrical option is hidden.
      bool isHide = false; // Nedovolení šroubového zápisu
      bool isFill = true; // Hide Is Symetrical

      // New Plate
      if (connectedTo == ConnectedToType.New)
      {
        bool showLateralForce = false;
        ret.UnVisibility.Add((int)myID.ExistingSplicePlate, true); // nevisible
        basicPlateData.MyValidate(initialize, data, context, ret, ref showLateralForce);

        // The backing plate thickness and offset are hidden whenever no backing plate is chosen.
        if (data.ReadBool((int)myID.IsBackingPlate) == false)
        {
          ret.UnVisibility[(int)myID.BackingPlateOffset] = true; // NoVisible
          ret.UnVisibility[(int)myID.BackingPlateThickness] = true; // NoVisible
        }
      }
      else
      {
        // Existing Plate
        ret.UnVisibility[(int)myID.IsBackingPlate] = true; // No Visible
        ret.UnVisibility[(int)myID.BackingPlateOffset] = true; // NoVisible
        ret.UnVisibility[(int)myID.BackingPlateThickness] = true; // NoVisible
        ret.UnVisibility.Add((int)myID.NewSplicePosition, true); // No visible
        // All plate sub-library items, the position, the widths and the offsets are hidden,
        // because their geometry comes from the existing plate.
        LibCmdTools.SetVisibilityForAll<PlateDataSubLib.myID>(true, ret.UnVisibility, 0);
        ret.UnVisibility.Add((int)myID.B1, true); // No visible
        ret.UnVisibility.Add((int)myID.B2, true); // No visible
        ret.UnVisibility.Add((int)myID.Offset1, true); // No visible
        ret.UnVisibility.Add((int)myID.Offset2, true); // No visible

        if (member1Plate != null)
        {
          // Candidates are plates from earlier operations, with ids below the current operation,
          // or all plates when the current id is 0. They are narrowed by
          // GetPerpendicularPlatesToVector against the normalised local Z axis of the member
          // plate.
          int maxPlateOperationId = currentOperationId == 0 ? int.MaxValue : currentOperationId;
          IEnumerable<IPlate> existingPartsMember = context.ConnectionModel.Parts.Values.OfType<IPlate>().Where(p => p.OperationId < maxPlateOperationId);
          if (ConnectionModelTools.GetPerpendicularPlatesToVector(
              existingPartsMember, member1Plate.LCS.AxisZ.Normalize.ToMediaVector(), out List<IPlate> plates))
          {
            SelectOpCmdProp selectedPlate = data.ReadObject<SelectOpCmdProp>((int)myID.ExistingSplicePlate);
            int plateOperationId = LibCmdTools.SetFilterForPlate(
                data,
                context,
                maxPlateOperationId,
                ret,
                selectedPlate,
                (int)myID.ExistingSplicePlate,
                plates);
            IPlate part = context.ConnectionModel.PartByOperationId(plateOperationId) as IPlate;
            // If the chosen plate is a PrideZaPlate whose splice parameters are bolted, the
            // symmetrical option is shown. When symmetrical is on, this command's own bolt items
            // are also hidden.
            if (part != null && part.PartType == ConnectionPartType.PrideZaPlate)
            {
              ISpliceParam param = part.Parameters as ISpliceParam;
              if (param.ConnectionType == ConnectionType.Bolted)
              {
                isFill = false;
                if (data.ReadBool((int)myID.SymmetricalConnectors))
                {
                  isHide = true;
                }
              }
            }
          }
        }
      }

      // Type of Connectors
      if (connectionType == ConnectionType.Welded)
      {
        // Show Weld
        isHide = true; // bolts are hidden
        weldData.SetVisibility(false, data, ret.UnVisibility);
        LibCmdTools.SetVisibilityFor((int)myID.TransversalWeld, false, ret.UnVisibility);
      }
      else
      {
        // Hide Weld
        weldData.SetVisibility(true, data, ret.UnVisibility);
        LibCmdTools.SetVisibilityFor((int)myID.TransversalWeld, true, ret.UnVisibility); //  TransversalWelds nevisible
        bool dummy = false; // dummy for reference to MyValidate method
        boltsData3.MyValidate(initialize, data, context, ret, PlateSizeMethodTypes.Steel, ref dummy, true);

        ret.UnVisibility[(int)ConnectorsSubLibCmd3.ID.Template] = false; // Template is hidden for Splice
      }

      // Hide for connectors
      boltsData.HideAll(ret.UnVisibility);
      if (isHide)
      {
        boltsData3.HideAll(ret.UnVisibility);
      }

      // Hide Is Symetrical
      if (isFill)
      {
        ret.UnVisibility.Add((int)myID.SymmetricalConnectors, true); // nevisible
      }

      // Kontrola záporných pozic
      if (connectionType == ConnectionType.Bolted)
      {
        string posMsg = boltsData3.ValidateNonNegativePositions(data);
        if (!string.IsNullOrEmpty(posMsg))
        {
          ret.Result = false;
          ret.Message = posMsg;
          return false;
        }
      }

      // The backing plate thickness is checked on every call, even when no backing plate is used.
      string message = PlateDataSubLib.ValidatePlateThickness(data.ReadObject<PlateMprlData>((int)myID.BackingPlateThickness).Thickness, myUnitsProvider);
      if (!string.IsNullOrEmpty(message))
      {
        ret.Message = message;
        return false;
      }

      // ResData is set only when every check above has passed.
      ret.ResData = data;

      return true;
    }

    /// <summary>
    /// Converts CLD from previous to current version
    /// </summary>
    public override void VersionUpdate(SyneLin.WsLib.LibItemData libData, int globalVersion)
    {
      // The weld sub-library is updated first, so the reads below see weld items in their current
      // format.
      weldData.VersionUpdate(libData, globalVersion);

      // Before version 3, the transversal weld takes its type and size from the longitudinal item;
      // a stored transversal material is kept. A MomentResistant connection becomes Welded, with
      // both weld types set to NotSpecified.
      if (globalVersion < 3)
      {
        // v2 = v3 : refactoring - tyhle dvě veci splynuly do jednoho, tohle updatuje cld o doplňující položky navíc
        WeldDataCmdProp myTransversal = libData.ReadObject<WeldDataCmdProp>(LongitudinalWeldID);
        WeldDataCmdProp weld = libData.ReadObject<WeldDataCmdProp>((int)myID.TransversalWeld);
        if (weld == null)
        {
          weld = new WeldDataCmdProp();
        }

        weld.WeldType = myTransversal.WeldType;
        weld.Size = myTransversal.Size;
        libData.WriteObject((int)myID.TransversalWeld, weld);
        if (libData.ReadEnum<ConnectionType>((int)myID.ConnectionType) == ConnectionType.MomentResistant)
        {
          // MomentResistant connection is no more: '2'
          myTransversal.WeldType = weld.WeldType = WeldDataCmdProp.WeldTypeCode.NotSpecified;

          libData.WriteObject(LongitudinalWeldID, myTransversal);
          libData.WriteObject((int)myID.TransversalWeld, weld);
          libData.WriteEnum((int)myID.ConnectionType, ConnectionType.Welded);
        }
      }

      // Before version 14, connector data is converted to fasteners in place, with libData as both
      // source and target.
      if (globalVersion < 14)
      {
        ConnectorsSubLibCmd2.ConvertToFasteners(libData, libData);
      }

      // Only versions 14 to 16 get the merged member item. Data below 14 skips this step.
      if (globalVersion < 17 && globalVersion > 13)
      {
        UpdateToV17(libData);
      }
    }

    /// <summary>
    /// From CM
    /// </summary>
    public override void FromCM(SyneLin.WsLib.LibItemData libData, SpliceData cmdData, IConnectionEditorContext context)
    {
      // Member2 is written again below with the same value.
      libData.WriteObject<SelectOpCmdProp>((int)myID.Member2, new SelectOpCmdProp { ActualId = ParseBeamPath(cmdData.Member2Path, context) });

      // The connected plate path gives a beam operation id and a plate index. The plate's position
      // in the beam's plate list becomes the plate part of the composite id, and it is -1 when the
      // beam or the plate is not found.
      ConnectionTemplatesTools.ParsePlateOfBeam(cmdData.ConnectedPlatePath, out int beamIndex, out int plateIndex);
      IConnectedBeam plateBeam = context.ConnectionModel.BeamByOperationId(beamIndex);
      var platePlt = plateBeam != null ? LibCmdTools.GetPlatesOfBeam(plateBeam) : null;
      IPlate plate = plateBeam?.GetPlate(plateIndex);
      int index = platePlt != null ? platePlt.IndexOf(plate) : -1; // Součet 000 XXX, kde XXX je index plechu v seznamu
      SelectOpCmdWithFilterSwitchProp member1 = new SelectOpCmdWithFilterSwitchProp
      {
        ActualId = LibCmdTools.CreateCompositeID_BeamAndPlateOfBeam(beamIndex, index),
        PartType = RequiredPartType.Beam
      };
      libData.WriteObject<SelectOpCmdWithFilterSwitchProp>((int)myID.MemberPlateEntity, member1);

      libData.WriteObject((int)myID.Member, new SelectOpCmdProp
      {
        ActualId = ParseBeamPath(cmdData.MemberPath, context)
      });
      libData.WriteObject((int)myID.Member2, new SelectOpCmdProp { ActualId = ParseBeamPath(cmdData.Member2Path, context) });
      // A member path without a beam operation id of at least 1 stops here. The plate, weld and
      // bolt items then keep their previous values.
      if (ConnectionTemplatesTools.ParseBeamOperationId(cmdData.MemberPath) < 1)
      {
        return;
      }

      libData.WriteObject((int)myID.ConnectedPlate, new SelectOpCmdProp { ActualId = index });
      basicPlateData.FromCM(libData, cmdData, context);
      libData.WriteEnum((int)myID.IsNewSplicePlate, cmdData.ConnectedTo);
      libData.WriteEnum((int)myID.ConnectionType, cmdData.ConnectionType);

      // Only New and Existing are handled; any other value throws NotImplementedException.
      switch (cmdData.ConnectedTo)
      {
        case ConnectedToType.New:
          libData.WriteDouble((int)myID.B1, cmdData.B1);
          libData.WriteDouble((int)myID.B2, cmdData.B2);
          libData.WriteDouble((int)myID.Offset1, cmdData.Offset1);
          libData.WriteDouble((int)myID.Offset2, cmdData.Offset2);
          libData.WriteEnum((int)myID.NewSplicePosition, cmdData.NewSplicePosition);

          // backing plate
          libData.WriteBool((int)myID.IsBackingPlate, cmdData.IsBackingPlate);
          // The thickness is stored in metres in SpliceData and converted to millimetre text with
          // two decimals.
          libData.WriteObject((int)myID.BackingPlateThickness, SimpleCssFactory.Plate_T((cmdData.BackingPlateThickness * 1000).ToString("F2")));
          libData.WriteDouble((int)myID.BackingPlateOffset, cmdData.BackingPlateOffset);
          break;

        case ConnectedToType.Existing:
          {
            ConnectionTemplatesTools.ParsePartOperationId(cmdData.ExistingSplicePath, out uint beamOpId, out uint partOpId);
            context.ConnectionModel.PartByOperationId(beamOpId, partOpId);

            // The selection stores one identifier built from the beam and part operation ids, cast
            // from uint to int.
            uint id = ConnectionModelTools.GetIdentifier(beamOpId, partOpId);
            libData.WriteObject((int)myID.ExistingSplicePlate, new SelectOpCmdProp { ActualId = (int)id });
            break;
          }

        default:
          throw new NotImplementedException();
      }

      weldData.FromCM(libData, cmdData.Weld, context);

      // The transversal weld is written only when SpliceData has one, and its material is looked
      // up by name in the workspace.
      if (cmdData.TransversalWeld != null)
      {
        MaterialMprlData material = ParseMaterial(cmdData.TransversalWeld.WeldMaterialName, context.DataWs);
        WeldDataCmdProp transversal = new WeldDataCmdProp()
        {
          WeldType = cmdData.TransversalWeld.WeldType,
          Size = cmdData.TransversalWeld.Size,
          Material = material
        };
        libData.WriteObject((int)myID.TransversalWeld, transversal);
      }

      libData.WriteBool((int)myID.SymmetricalConnectors, cmdData.IsSymmetrical);

      // Both connector sets are filled, matching the two sets that CreateMyDefine registers.
      boltsData.FromCM(libData, cmdData.Anchoring, context);
      boltsData3.FromCM(libData, cmdData.Fastening, context);
    }

    /// <summary>
    /// To CM
    /// </summary>
    public override void ToCM(SpliceData cmdData, SyneLin.WsLib.LibItemData libData, IConnectionEditorContext context)
    {
      this.GetOperationID(libData);

      SelectOpCmdWithFilterSwitchProp member1 = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.MemberPlateEntity);
      int beamId = -1;
      int plateId = -1;
      LibCmdTools.ExtractBeamAndPlateOfBeamID(member1.ActualId, out beamId, out plateId);

      // The member path is null when no beam matches the stored id.
      string wholeBeamPath = LibCmdTools.GetBeamPathOrNull(beamId, context);

      cmdData.MemberPath = wholeBeamPath;
      cmdData.Member2Path = LibCmdTools.GetBeamPathOrNull(libData.ReadObject<SelectOpCmdProp>((int)myID.Member2).ActualId, context);
      IConnectedBeam beam = context.ConnectionModel.BeamByOperationId(beamId);
      cmdData.ConnectedTo = libData.ReadEnum<ConnectedToType>((int)myID.IsNewSplicePlate);
      cmdData.IsSymmetrical = libData.ReadBool((int)myID.SymmetricalConnectors);

      if (beam != null)
      {
        List<IPlate> plates = LibCmdTools.GetPlatesOfBeam(beam);

        int i = plateId;
        // A negative plate index read from the composite id, e.g. -1 when no plate was chosen, is
        // skipped, as it would otherwise throw in the list indexer.
        if (i >= 0 && plates.Count > i)
        {
          // The plate is looked up by its list index and its path is built from the plate's Id.
          // The existing-plate path is set only when this member plate resolves.
          var plateIndex = plates[i];
          cmdData.ConnectedPlatePath = LibCmdTools.GetPlateOfBeamPath(beamId, plateIndex.Id, context);
          if (cmdData.ConnectedTo == ConnectedToType.Existing)
          {
            int id = libData.ReadObject<SelectOpCmdProp>((int)myID.ExistingSplicePlate).ActualId;
            cmdData.ExistingSplicePath = LibCmdTools.GetPlatePath(id, context);
          }
        }
      }

      // New-plate geometry, including the backing plate, is exported only for a new splice plate.
      if (cmdData.ConnectedTo == ConnectedToType.New)
      {
        basicPlateData.ToCM(cmdData, libData, context);

        cmdData.B1 = libData.ReadDouble((int)myID.B1);
        cmdData.B2 = libData.ReadDouble((int)myID.B2);
        cmdData.Offset1 = libData.ReadDouble((int)myID.Offset1);
        cmdData.Offset2 = libData.ReadDouble((int)myID.Offset2);
        cmdData.NewSplicePosition = libData.ReadEnum<PlateSideCode>((int)myID.NewSplicePosition);

        // Back plate 10/02/2015
        cmdData.IsBackingPlate = libData.ReadBool((int)myID.IsBackingPlate);
        cmdData.BackingPlateThickness = libData.ReadObject<PlateMprlData>((int)myID.BackingPlateThickness).Thickness;
        cmdData.BackingPlateOffset = libData.ReadDouble((int)myID.BackingPlateOffset);
      }

      cmdData.ConnectionType = libData.ReadEnum<ConnectionType>((int)myID.ConnectionType);
      weldData.ToCM(cmdData.Weld, libData, context);

      // The transversal weld is converted with the workspace design code, so DataWs must be
      // present here.
      LibCmdTools.WeldToCM(
          libData.ReadObject<WeldDataCmdProp>((int)myID.TransversalWeld),
          cmdData.TransversalWeld,
          context.DataWs.HeaderData.DesignCode);

      boltsData.ToCM(cmdData.Anchoring, libData, context);
      // Fastening is exported only when boltsData3 reports its data as coming from the open model;
      // otherwise it is set to null.
      if (boltsData3.IsFromOpenModel(libData))
      {
        boltsData3.ToCM(cmdData.Fastening, libData, context);
      }
      else
      {
        cmdData.Fastening = null;
      }
    }

    /// <summary>
    /// Gets the property map for the conversion to the BuildingOperation plugin
    /// </summary>
    public override List<PropertyMapItem> GetPropertyMap()
    {
      // Thickness items are mapped onto parts by type: PlateThicknessID onto the PrideZaPlate and
      // the backing plate thickness onto the BackingPlate, both as PlateMprlData.
      List<PropertyMapItem> map = base.GetPropertyMap();

      map.Add(new PropertyMapItem()
      {
        PropertyID = PlateThicknessID,
        PartType = ConnectionPartType.PrideZaPlate,
        PropertyType = typeof(PlateMprlData)
      });

      map.Add(new PropertyMapItem()
      {
        PropertyID = (int)myID.BackingPlateThickness,
        PartType = ConnectionPartType.BackingPlate,
        PropertyType = typeof(PlateMprlData)
      });

      return map;
    }

    /// <summary>
    /// updates the values from v16
    /// </summary>
    internal static void UpdateToV17(SyneLin.WsLib.LibItemData libData)
    {
      var firstMember = libData.ReadObject<SelectOpCmdProp>((int)SpliceLibCmd.myID.Member);
      var plateMember = libData.ReadObject<SelectOpCmdProp>((int)SpliceLibCmd.myID.ConnectedPlate);
      // The old Member beam id and ConnectedPlate list index are combined into the composite id
      // that MemberPlateEntity uses. Member and ConnectedPlate are left in place.
      int newValue = LibCmdTools.CreateCompositeID_BeamAndPlateOfBeam(firstMember.ActualId, plateMember.ActualId);
      SelectOpCmdWithFilterSwitchProp newProperty = new SelectOpCmdWithFilterSwitchProp() { PartType = RequiredPartType.Beam, ActualId = newValue };

      libData.WriteObject((int)SpliceLibCmd.myID.MemberPlateEntity, newProperty);
    }

    /// <summary>
    /// Items ID
    /// </summary>
    public enum myID
    {
      // Main Group
      MainGroup = 0,

      // Base
      Member,
      /// <summary>
      /// Values are implicit and sequential from MainGroup = 0, so Member is 1, ConnectedPlate 2
      /// and MemberPlateEntity 18. Stored item data is keyed by these integers, so new IDs must be
      /// added at the end and existing ones never reordered.
      /// </summary>
      ConnectedPlate,
      B1,
      B2,
      Offset1,
      Offset2,
      ConnectionType,
      IsNewSplicePlate,
      ExistingSplicePlate,
      SymmetricalConnectors,
      NewSplicePosition,

      // Weld
      TransversalWeld,

      // Version
      Version,
      /// <summary>
      /// Member2 and the items after it were added after Version, so their numbers do not follow
      /// the item order in CreateMyDefine.
      /// </summary>
      Member2,

      // Back plate 10/02/2015
      IsBackingPlate,
      BackingPlateThickness,
      BackingPlateOffset,
      MemberPlateEntity,
    }
  }
}
