/*
 * Defines the end plate connection command: it declares its editable properties, fills defaults
 * from the current connection model, decides which properties are shown, migrates stored data from
 * older versions, and converts between the stored property data and the EndPlateData command
 * object. Blocks of properties for the plate, the three bolt layouts and the welds are handled by
 * static helper objects. Each helper adds, validates and converts its own block, so most methods
 * here call them in a fixed order. InitializeOperation picks the members from the model and then
 * calls CleanUpDefaultValues without inspecting existing parts. MyValidate uses the connection
 * type and the plate size method to choose which bolt layout and which weld and backing plate
 * fields are visible.
 */
namespace ConModeler.ConnectionPlugIn
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using GALVENO;
  using CI.ApplicationSettings.PreDesign;
  using CI.Common;
  using CI.Geometry2D;
  using CI.Geometry3D;
  using CI.Material;
  using CI.Mathematics;
  using CI.StructuralElements;
  using ConModeler.ConnectionPlugIn.DataContract;
  using ConModeler.ConnectionPlugIn.LibCommand;
  using ConModeler.Properties;
  using SyneLin.Common;
  using SyneLin.Connections;
  using SyneLin.Connections.Commands;
  using SyneLin.Connections.Data;
  using SyneLin.Connections.Model;
  using SyneLin.OpenModel.Parameters;
  using SyneLin.WsBasicTypes;
  using SyneLin.WsLib;
  using SyneLin.WsLibCssService;

  /// <summary>
  /// Class that represent and define the end plate connection command item
  /// </summary>
  [System.Runtime.InteropServices.Guid("e34a6399-a8cc-41d6-beeb-bbaaa2a81f6f")]
  public class EndPlateLibCmd : LibCommandItem<EndPlateData>
  {
    /// <summary>
    /// Offset between the two bolt layout blocks: boltsData3 is built with offset 0 and
    /// boltsData3US with 1000, and SwitchBoltProperties receives 0 and this value. The ids 408 and
    /// 1408 hidden in MyValidate differ by exactly this amount.
    /// </summary>
    private const int ShiftId = 1000;

    /// <summary>
    /// These helpers are static, so every instance of the command shares the same helper objects.
    /// </summary>
    private static EndPlateDataSubLib basicPlateData = new EndPlateDataSubLib(0.01, UniqueType.EndPlate);
    private static ConnectorsSubLibCmd boltsData = new ConnectorsSubLibCmd(new UnitsProvider());
    private static ConnectorsSubLibCmd3 boltsData3 = new ConnectorsSubLibCmd3(PolarInputType.None, 0); // standard
    /// <summary>
    /// This layout is the one used whenever the plate size method is MaxSize, in validation,
    /// FromCM, ToCM and AnchoringEditorData alike; otherwise boltsData3 is used.
    /// </summary>
    private static ConnectorsSubLibCmd3 boltsData3US = new ConnectorsSubLibCmd3(PolarInputType.None, 1000); // US
    private static WeldSubLibCmd2 weldData = new WeldSubLibCmd2();

    public EndPlateLibCmd(IConnectionEditorContextProvider contextProvider)
      : base(contextProvider)
    {
      // myUnitsProvider is a base class member; a new provider is created only when the base
      // constructor left it null.
      if (myUnitsProvider == null)
      {
        myUnitsProvider = new UnitsProvider();
      }
    }

    /// <summary>
    /// Identification of the items
    /// </summary>
    public enum myID
    {
      MainGroup = 0,
      Member1 = 1,
      Member2 = 2,
      RelatedMember = 3,
      ShapeGroup = 4,
      CreateNotch = 5,
      NotchOffset = 6,
      RelatedPlate = 7,
      RelatedItemType = 8,
      WeldGroup = 9,
      WeldDataMemberFlanges = 10,
      Version = 11,
      RemainingPart1 = 12,
      IsBackingPlate = 13,
      BackingPlateThickness = 14,
      BackingPlateOffset = 15,
      BackingPlateOffsetTop = 16,
      BackingPlateOffsetBottom = 17,
      BackingPlateGroup = 18,
      RelatedEntity = 19,
    }

    /// <summary>
    /// Create data definition
    /// </summary>
    /// <param name="def">Library item define</param>
    public override void CreateMyDefine(LibItemDefine def)
    {
      // Stored wizard settings are kept only if they match the design code of the current
      // connection data; otherwise defaults for that code are used.
      WizardSettings wizardSettings = SettingsStorage.ReadData<WizardSettings>();
      PreferredRounding pDRounding = PreferredRounding.Standard;
      if (myContextProvider != null && myContextProvider.ActualContext.DataWs != null)
      {
        SyneLin.WsLibCssService.CodeType ct = myContextProvider.ActualContext.DataWs.HeaderData.DesignCode;
        if (wizardSettings == null || ct != wizardSettings.DesignCode)
        {
          wizardSettings = WizardSettings.Default(ct);
        }

        pDRounding = myContextProvider.ActualContext.Rounding;
      }
      else
      {
        // Without a context there are no wizard settings, so the flange weld default below gets a
        // null material.
        wizardSettings = null;
      }

      // Standard rounding gives 0.05 m and 0.07 m; any other rounding gives 0.0508 m (2 in) and
      // 0.0762 m (3 in). These values feed only the US bolt layout, with the L value first.
      double defaultBoltsDistanceK = pDRounding == PreferredRounding.Standard ? 0.05 : 0.0508;
      double defaultBoltsDistanceL = pDRounding == PreferredRounding.Standard ? 0.07 : 0.0508 + 0.0254;

      def.AddGroupe((int)myID.MainGroup, SyneLin.Connections.Properties.Resources.CmdName_EndPlateHeader, string.Empty);
      def.AddObject<SelectOpCmdProp>((int)myID.Member1, Resources.Member + " 1", Resources.Cmd_EndPlateMember1TT, new SelectOpCmdProp());
      def.AddObject<SelectOpCmdProp>((int)myID.Member2, Resources.Member + " 2", Resources.Cmd_EndPlateMember2TT, new SelectOpCmdProp());
      // The remaining part option is hidden by MyValidate unless one of the two member ids has bit
      // 0x40000000 set.
      def.AddEnum<AddedMemberPartCode>((int)myID.RemainingPart1, Resources.Cmd_PltCut_RemainingPart, Resources.Cmd_PltCut_RemainingPartTT, AddedMemberPartCode.NoCopy, LibCmdDefines.AddedMemberPartPlusMininusDefine);
      // RelatedItemType, RelatedMember and RelatedPlate are always hidden in MyValidate;
      // RelatedEntity carries the selection, and UpdateToV17 and FromCM still fill these older
      // fields.
      def.AddEnum<RequiredPartType>((int)myID.RelatedItemType, Resources.ConnectedToType, Resources.ConnectedToTypeTT, RequiredPartType.Beam, LibCmdDefines.ConnectionPartBeamPlateDefine);
      def.AddObject<SelectOpCmdProp>((int)myID.RelatedMember, Resources.ConnectedTo, Resources.Cmd_EndPlateRelatedToMemTT, new SelectOpCmdProp());
      def.AddObject<SelectOpCmdProp>((int)myID.RelatedPlate, Resources.ConnectedTo, Resources.Cmd_EndPlateRelatedToPlateTT, new SelectOpCmdProp());
      // The related entity starts as a beam selection, and its list of allowed part types is
      // passed in binary serialized form.
      def.AddObject<SelectOpCmdWithFilterSwitchProp>((int)myID.RelatedEntity, Resources.ConnectedTo, Resources.ConnectedTo, new SelectOpCmdWithFilterSwitchProp() { PartType = RequiredPartType.Beam }, true, TypeUnit.None, DataSerializer.WriteBIN(LibCmdDefines.ConnectionPartBeamPlateLst, typeof(RequiredPartTypeDescritionArray)));

      basicPlateData.AddMyDefine(def, Resources.Cmd_EndPlateConnectionTypeTT, this.myContextProvider.ActualContext, this.myUnitsProvider);

      def.AddBool((int)myID.IsBackingPlate, Resources.BackingPlateGroup, Resources.Cmd_Splice_BackingPlateTT, false);
      // The default backing plate thickness is zero; MyValidate checks the thickness only while
      // the backing plate option is on.
      def.AddObject<PlateMprlData>((int)myID.BackingPlateThickness, Resources.ThicknessCaption, Resources.Cmd_Plt_ThicknessTT, SimpleCssFactory.Plate_T("0"), true, TypeUnit.Length, null);
      // The 5 mm default offset, like the 10 mm notch offset below, is snapped to the nearest
      // default size for the active rounding mode.
      def.AddDouble((int)myID.BackingPlateOffset, Resources.Cmd_Splice_BackingPlateOffset, Resources.Cmd_Splice_BackingPlateOffsetTT, DefaultSizeHelper.GetClosestDefaultSize(0.005, pDRounding), TypeUnit.Length);
      def.AddDouble((int)myID.BackingPlateOffsetTop, Resources.BackingPlateOffsetTop, Resources.BackingPlateOffsetTopTT, 0.0, TypeUnit.Length);
      def.AddDouble((int)myID.BackingPlateOffsetBottom, Resources.BackingPlateOffsetBottom, Resources.BackingPlateOffsetBottomTT, 0.0, TypeUnit.Length);

      def.AddBool((int)myID.CreateNotch, Resources.Notch, Resources.NotchTT, false);
      def.AddDouble((int)myID.NotchOffset, Resources.NotchOffset, Resources.NotchOffsetTT, DefaultSizeHelper.GetClosestDefaultSize(0.01, pDRounding), TypeUnit.Length);

      // All three bolt blocks are always defined. MyValidate hides the ones that do not apply to
      // the current connection type and plate size method.
      boltsData.AddMyDefine(def, Fastener.Bolt, pDRounding);
      // The standard layout gets fixed edge distances of -0.03 and -0.03, independent of rounding.
      boltsData3.AddMyDefine(def, Fastener.Bolt, -0.03, -0.03, pDRounding, ConnectorsSubLibCmd3.HeaderType.TopBottomLeftRight, true, UniqueType.None);
      boltsData3US.AddMyDefine(def, Fastener.Bolt, defaultBoltsDistanceL, defaultBoltsDistanceK, pDRounding, ConnectorsSubLibCmd3.HeaderType.HorizontalVertical_US, true, UniqueType.EndPlate);

      def.AddGroupe((int)myID.WeldGroup, Resources.WeldsGroup, string.Empty);
      // The flange weld defaults to a double fillet of size 0; the material comes from the wizard
      // settings when they exist.
      def.AddObject<WeldDataCmdProp>((int)myID.WeldDataMemberFlanges, Resources.FlangesCaption, Resources.FlangesWeldTT, new WeldDataCmdProp() { WeldType = WeldDataCmdProp.WeldTypeCode.DoubleFillet, Size = 0.0, Material = wizardSettings == null ? null : wizardSettings.DefaultWeldingMaterial.IdMprl });
      // The weld helper adds the web weld (double fillet) and the plate weld (fillet) properties.
      weldData.AddMyDefine(def, WeldTypeCode.DoubleFillet, Resources.WebsCaption, WeldTypeCode.Fillet, Resources.PlateCaption, Resources.WebsWeldTT, Resources.EndPlateWeldTT, true, myContextProvider.ActualContext);
      // The version property is always hidden in MyValidate and is set to 1 by FromCM.
      def.AddInt((int)myID.Version, "Version", string.Empty, 0);
    }

    /// <summary>
    /// CleanUp all default values in the definition to the original state
    /// </summary>
    /// <param name="libData">Library item data</param>
    /// <param name="context">Connection editor context</param>
    /// <param name="pDSettings">Pre-design settings</param>
    /// <param name="cleanup">If true the values are taken from the existing parts</param>
    public override void CleanUpDefaultValues(LibItemData libData, IConnectionEditorContext context, IPDSettings pDSettings, bool cleanup = true)
    {
      // dataWs stays null without a context and is passed that way to each WriteWeld call at the
      // end.
      ConnectionDataContract dataWs = null;
      if (context != null)
      {
        dataWs = context.DataWs;
      }

      // useMmRounding is true for US rounding and selects the inch based defaults below: 6.35 mm
      // welds and a 12.7 mm plate, instead of 4 mm and 12 mm.
      bool useMmRounding = pDSettings.PreferredRounding == PreferredRounding.US;
      int currentOperationId = GetOperationID(libData);

      // Only beams accepted by CheckBeamOperationId for this operation take part in the search for
      // member 1 and the related beam.
      var beams = context.ConnectionModel.Beams.Values.Where(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId)).ToList();

      var member1 = libData.ReadObject<SelectOpCmdProp>((int)myID.Member1);
      var connectedBeam = beams.Find(b => b.OperationId == member1.ActualId);
      // Whether member 1 is a hollow section decides the default weld types. Its first plate is
      // the fallback source of material and weld parts when no end plate is found.
      bool isMember1HollowSection = connectedBeam?.IsHollowSection() ?? false;
      var member1Plt = connectedBeam?.Plates.Values.FirstOrDefault();
      var connectedToPlates = new List<IPlate>();
      IPlate connectedToPlate = null;

      var relatedEntity = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.RelatedEntity);

      // clean up for related member
      if (relatedEntity.PartType == RequiredPartType.Beam)
      {
        var conBeam = beams.Find(b => b.OperationId == relatedEntity.ActualId);
        var plates = conBeam?.Plates?.Values;

        if (plates != null)
        {
          connectedToPlates.AddRange(plates);
        }

        connectedToPlate = connectedToPlates.FirstOrDefault();
      }
      else if (relatedEntity.PartType == RequiredPartType.Plate)
      {
        // For a related plate, the single matching plate is added. When none matches, null is
        // added and connectedToPlate stays null.
        connectedToPlate = context.ConnectionModel.AllPlates?.Values.FirstOrDefault(b => b.OperationId == relatedEntity.ActualId);
        connectedToPlates.Add(connectedToPlate);
      }

      double newPlateWeldSize = useMmRounding ? 6.35e-3 : 4e-3;
      double newPltthickness = useMmRounding ? 12.7e-3 : 12e-3;
      double newFlangeWeldSize = newPlateWeldSize;
      double newWebWeldSize = newPlateWeldSize;

      // For a hollow member 1, the web weld defaults to a fillet and the flange weld to
      // NotSpecified; for other sections both default to double fillets.
      WeldDataCmdProp.WeldTypeCode webWeldType = isMember1HollowSection ? WeldDataCmdProp.WeldTypeCode.Fillet : WeldDataCmdProp.WeldTypeCode.DoubleFillet;
      WeldDataCmdProp.WeldTypeCode flangeWeldType = isMember1HollowSection ? WeldDataCmdProp.WeldTypeCode.NotSpecified : WeldDataCmdProp.WeldTypeCode.DoubleFillet;
      WeldDataCmdProp.WeldTypeCode plateWeldType = WeldDataCmdProp.WeldTypeCode.Fillet;
      IPlate thePlate = null;
      // Existing parts are read and resized only when cleanup is true; InitializeOperation passes
      // false, so there only the defaults above and the member plate materials are written.
      if (cleanup)
      {
        // thePlate is the end plate created by this operation, or null before the operation has
        // produced one.
        thePlate = context.ConnectionModel.AllPlates?.Values?.FirstOrDefault(p =>
           p.OperationId == currentOperationId &&
           p.PartType == SyneLin.Connections.Model.ConnectionPartType.EndPlateConnectionPlate);

        // Item1 of the result holds the welds found for this operation and end plate.
        var getWelds = ConnectedBeamTools.GetWeldsForOperationAndMember(context.ConnectionModel, currentOperationId, thePlate, true);
        var getWeldsValue = getWelds.Item1;

        // Web welds are those whose first connected part other than an end plate is a plate that
        // is not a flange. For example, a weld joining the end plate to a web plate qualifies,
        // while one joining it to a flange plate, or to a part that is not a plate, does not.
        var intermedWelds =
          getWeldsValue
          .Select((p) => new { p, parts = p.ConnectedParts })
          .Select(a => new { a, notEp = a.parts?.FirstOrDefault(d => !(d is IPlate plate) || plate.PartType != SyneLin.Connections.Model.ConnectionPartType.EndPlateConnectionPlate) as IPlate })
          .Where(a => a.notEp is IPlate plate && !plate.IsFlange())
          .Select(a => a.a.p);

        (double webWeldSize, double min) newWebWeldSizeTuple =
          InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, intermedWelds, null);

        newWebWeldSize = newWebWeldSizeTuple.webWeldSize;
        if (intermedWelds != null)
        {
          // The computed size is written back onto each existing web weld, so the model and the
          // stored property agree.
          intermedWelds.ForEach(w => w.Size = newWebWeldSize);
        }

        var foundWebWeld = intermedWelds != null ? intermedWelds.FirstOrDefault() : null;

        if (foundWebWeld != null)
        {
          // For a hollow section, the type is read from a clone after SetWeldPosition has run on
          // it against member 1, instead of from the found weld itself.
          if (isMember1HollowSection)
          {
            var wd = foundWebWeld.Clone();
            WeldTools.SetWeldPosition(wd, connectedBeam);
            webWeldType = (WeldDataCmdProp.WeldTypeCode)wd.WeldType;
          }
          else
          {
            webWeldType = (WeldDataCmdProp.WeldTypeCode)foundWebWeld.WeldType;
          }
        }
        else
        {
          // Without any web weld, the property is written with size 0 and type NotSpecified.
          newWebWeldSize = 0;
          webWeldType = WeldDataCmdProp.WeldTypeCode.NotSpecified;
        }

        // The remaining welds are split into those touching a plate of the related entity and all
        // others; the others are treated as flange welds.
        var weldsWithoutWebs = getWeldsValue.Except(intermedWelds);
        var underPlateWelds = weldsWithoutWebs.Where(w => w.ConnectedParts.Intersect(connectedToPlates).Any());
        var other = weldsWithoutWebs.Except(underPlateWelds);

        // Property 256 is read as the connection type. Under-plate welds are resized only for
        // BeamAndColumnFlange; for other types the plate weld keeps its initial default size and
        // Fillet type.
        if (libData.ReadEnum<ConnectionType>(256) == ConnectionType.BeamAndColumnFlange)
        {
          newWebWeldSizeTuple = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, underPlateWelds, null);

          newPlateWeldSize = newWebWeldSizeTuple.webWeldSize;
          if (underPlateWelds != null)
          {
            underPlateWelds.ForEach(w => w.Size = newPlateWeldSize);
          }

          var wwptc = underPlateWelds != null ? underPlateWelds.FirstOrDefault() : null;
          if (wwptc != null)
          {
            plateWeldType = (WeldDataCmdProp.WeldTypeCode)wwptc.WeldType;
          }
          else
          {
            newPlateWeldSize = 0;
            plateWeldType = WeldDataCmdProp.WeldTypeCode.NotSpecified;
          }
        }

        // Because under-plate welds are excluded from this set for every connection type, they
        // never receive the flange weld size.
        newWebWeldSizeTuple = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, other, null);
        newFlangeWeldSize = newWebWeldSizeTuple.webWeldSize;
        if (other != null)
        {
          other.ForEach(w => w.Size = newFlangeWeldSize);
        }

        var foundFlangeWeld = other != null ? other.FirstOrDefault() : null;

        if (foundFlangeWeld != null)
        {
          if (isMember1HollowSection)
          {
            var wd = foundFlangeWeld.Clone();
            WeldTools.SetWeldPosition(wd, connectedBeam);
            flangeWeldType = (WeldDataCmdProp.WeldTypeCode)wd.WeldType;
          }
          else
          {
            flangeWeldType = (WeldDataCmdProp.WeldTypeCode)foundFlangeWeld.WeldType;
          }
        }
        else
        {
          newFlangeWeldSize = 0;
          flangeWeldType = WeldDataCmdProp.WeldTypeCode.NotSpecified;
        }

        // An existing nonzero thickness is rounded with the "up" mode to the pre-design plate
        // thickness precision; a zero thickness falls back to 12.7 mm or 12 mm.
        if (thePlate != null)
        {
          newPltthickness = thePlate != null && thePlate.Thickness != 0
                ? Rounding.Mround2(thePlate.Thickness, pDSettings.PrecisionRoundingPltThickness, "up")
                : useMmRounding ? 12.7e-3 : 12.0e-3;
          if (thePlate != null)
          {
            // The rounded thickness is also written back onto the end plate in the model.
            thePlate.Thickness = newPltthickness;
          }
        }
      }

      // The first material comes from the end plate when it exists, otherwise from member 1's
      // first plate; the second comes from the related plate, and may be null.
      libData.WriteMaterial(thePlate?.Material ?? member1Plt?.Material, connectedToPlate?.Material, 150);

      //CleanUp Plate
      libData.WritePlateThickness(newPltthickness, 151);

      // Weld flanges
      libData.WriteWeld(flangeWeldType, newFlangeWeldSize, thePlate ?? member1Plt, connectedToPlate, dataWs, (int)myID.WeldDataMemberFlanges);

      // Web welds
      libData.WriteWeld(webWeldType, newWebWeldSize, thePlate ?? member1Plt, connectedToPlate, dataWs, 105);

      // Under plate welds
      libData.WriteWeld(plateWeldType, newPlateWeldSize, thePlate ?? member1Plt, connectedToPlate, dataWs, 106);
    }

    /// <summary>
    /// InitializeOperation values in the definition
    /// </summary>
    /// <param name="libData">Library item data</param>
    /// <param name="cmdData">Connection command data source</param>
    /// <param name="context">Connection editor context</param>
    /// <param name="pDSettings">Pre-design settings</param>
    public override void InitializeOperation(LibItemData libData, ConnectionCmdData cmdData, IConnectionEditorContext context, IPDSettings pDSettings)
    {
      // useMmRounding is true for US rounding and selects the inch based bolt distances further
      // down.
      bool useMmRounding = pDSettings.PreferredRounding == PreferredRounding.US;
      int currentOperationId = GetOperationID(libData);
      var member1 = libData.ReadObject<SelectOpCmdProp>((int)myID.Member1);
      var beams = context.ConnectionModel.Beams.Values.Where(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId)).ToList();

      // Beams are ordered by operation id, so the lowest id wins. A non-continuous beam is
      // preferred for member 1, and a continuous one is taken only when there is no non-continuous
      // beam. Example: continuous beam 2 and non-continuous beam 5 give member 1 = 5.
      var nonContinuousBeams = beams.Where(b => !ConnectedBeamTools.IsContinuous(b)).OrderBy(x => x.OperationId).ToList();
      var rbm = nonContinuousBeams?.FirstOrDefault();

      var continuousBeams = beams.Where(b => ConnectedBeamTools.IsContinuous(b)).OrderBy(x => x.OperationId).ToList();
      var cbm = continuousBeams?.FirstOrDefault();

      if (rbm != null)
      {
        member1.ActualId = rbm.OperationId;
      }
      else if (cbm != null)
      {
        member1.ActualId = cbm.OperationId;
      }

      // A fresh property holding only the chosen id replaces the stored member 1 selection.
      libData.WriteObject((int)myID.Member1, new SelectOpCmdProp() { ActualId = member1.ActualId });

      var member2 = libData.ReadObject<SelectOpCmdProp>((int)myID.Member2);

      var relatedEntity = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.RelatedEntity);
      // With at least two beams, the related entity is the first beam other than member 1 when all
      // beams are of one kind. When continuous and non-continuous beams are mixed, it is the first
      // continuous beam; in the example above that is beam 2.
      if (beams.Count > 1)
      {
        IConnectedBeam second;
        if (beams.Count == continuousBeams.Count)
        {
          second = continuousBeams.Find(b => b.OperationId != member1.ActualId);
        }
        else if (beams.Count == nonContinuousBeams.Count)
        {
          second = nonContinuousBeams.Find(b => b.OperationId != member1.ActualId);
        }
        else
        {
          second = cbm;
        }

        relatedEntity.ActualId = second.OperationId;
        // The related entity is always written as a beam selection here, whatever part type was
        // stored before.
        libData.WriteObject((int)myID.RelatedEntity, new SelectOpCmdWithFilterSwitchProp { ActualId = relatedEntity.ActualId, PartType = RequiredPartType.Beam });
      }

      // US rounding gives 0.1524 m and 0.1016 m (6 in and 4 in); otherwise 0.15 m and 0.1 m. They
      // are written to properties 260 and 261, L first.
      double defaultBoltsDistanceK = useMmRounding ? 0.1016 : 0.1;
      double defaultBoltsDistanceL = useMmRounding ? 0.1524 : 0.15;
      libData.WriteDouble(260, defaultBoltsDistanceL);
      libData.WriteDouble(261, defaultBoltsDistanceK);
      // Passing false writes default weld sizes, types and plate thickness, without inspecting or
      // resizing parts in the model.
      this.CleanUpDefaultValues(libData, context, pDSettings, false);
    }

    /// <summary>
    /// Validating values in the definition
    /// </summary>
    /// <param name="initialize">If true in initial state</param>
    /// <param name="data">Item definition data to fill</param>
    /// <param name="context">Connection editor context</param>
    /// <param name="ret"> verify result object</param>
    /// <returns>true if is ok></returns>
    public override bool MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret)
    {
      bool isChanged = false;
      int currentOperationId = GetOperationID(data);

      var member1Prop = data.ReadObject<SelectOpCmdProp>((int)myID.Member1);

      // Member 2's filter receives member 1's selection, and the related entity's filter receives
      // both member selections.
      LibCmdTools.SetFilterForBeam(data, context, currentOperationId, ret, member1Prop, (int)myID.Member1, false, (SelectOpCmdProp)null);

      var member2Prop = data.ReadObject<SelectOpCmdProp>((int)myID.Member2);

      LibCmdTools.SetFilterForBeam(data, context, currentOperationId, ret, member2Prop, (int)myID.Member2, true, member1Prop);

      var relatedEntity = data.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.RelatedEntity);
      if (relatedEntity.PartType == RequiredPartType.Plate)
      {
        LibCmdTools.SetFilterForPlate(data, context, currentOperationId, ret, relatedEntity, (int)myID.RelatedEntity, null, false);
      }
      else
      {
        // The flag passed to the beam filter is true only when the model holds exactly one beam; a
        // null beam collection counts as not one.
        if (context.ConnectionModel.Beams?.Values.Count == 1)
        {
          LibCmdTools.SetFilterForBeam(data, context, currentOperationId, ret, relatedEntity, (int)myID.RelatedEntity, true, new SelectOpCmdProp[2] { member1Prop, member2Prop });
        }
        else
        {
          LibCmdTools.SetFilterForBeam(data, context, currentOperationId, ret, relatedEntity, (int)myID.RelatedEntity, false, new SelectOpCmdProp[2] { member1Prop, member2Prop });
        }
      }

      // isChanged is set here on every path, so every successful return assigns ret.ResData.
      isChanged = true;

      ret.UnVisibility[(int)myID.RelatedItemType] = true;
      ret.UnVisibility[(int)myID.RelatedMember] = true;
      ret.UnVisibility[(int)myID.RelatedPlate] = true;

      // The remaining part option is hidden when neither member id has bit 0x40000000 set.
      if ((member1Prop.ActualId & 0x40000000) == 0 && (member2Prop.ActualId & 0x40000000) == 0)
      {
        ret.UnVisibility.Add((int)myID.RemainingPart1, true);
      }

      bool plateIsModified = false;
      // Plate validation runs first; a non-empty message from it stops validation and returns
      // false before any other visibility is set.
      string res = basicPlateData.MyValidate(initialize, data, context, ret, ref plateIsModified);
      if (!string.IsNullOrEmpty(res))
      {
        ret.Message = res;
        return false;
      }

      isChanged |= plateIsModified;

      if (!data.ReadBool((int)myID.CreateNotch))
      {
        ret.UnVisibility[(int)myID.NotchOffset] = true;
      }

      ConnectionType connectionType = data.ReadEnum<ConnectionType>(256);
      PlateSizeMethodTypes plateSizeMethodTypes = data.ReadEnum<PlateSizeMethodTypes>(255);

      bool isBackingPlate = data.ReadBool((int)myID.IsBackingPlate);
      // Backing plate fields stay visible only when the option is on, the connection type is Beams
      // and the plate size method is not Custom.
      if (!isBackingPlate ||
          connectionType != ConnectionType.Beams ||
          plateSizeMethodTypes == PlateSizeMethodTypes.Custom)
      {
        ret.UnVisibility[(int)myID.BackingPlateThickness] = true;
        ret.UnVisibility[(int)myID.BackingPlateOffset] = true;
        ret.UnVisibility[(int)myID.BackingPlateOffsetTop] = true;
        ret.UnVisibility[(int)myID.BackingPlateOffsetBottom] = true;
      }

      switch (connectionType)
      {
        case ConnectionType.Beams:
          weldData.SetPlateUnvisibility(true, data, ret.UnVisibility);
          boltsData.MyValidate(initialize, data, context, ret, plateSizeMethodTypes, ref plateIsModified);

          // With MaxSize, bolt positions are measured from the beam; otherwise from the plate.
          // SwitchBoltProperties receives the two block offsets 0 and ShiftId.
          PositionRelatedTo positionRelatedTo = plateSizeMethodTypes == PlateSizeMethodTypes.MaxSize ? PositionRelatedTo.Beam : PositionRelatedTo.Plate;
          data.SwitchBoltProperties(positionRelatedTo, 0, ShiftId);

          // MaxSize shows the US layout, validated as the Bolts size method, and hides the
          // standard one; other methods do the reverse. In each case, one id inside the active
          // block (1408 or 408) is hidden as well.
          if (plateSizeMethodTypes == PlateSizeMethodTypes.MaxSize)
          {
            boltsData3.HideAll(ret.UnVisibility);
            boltsData3US.MyValidate(initialize, data, context, ret, PlateSizeMethodTypes.Bolts, ref plateIsModified, false);
            ret.UnVisibility[1408] = true;
          }
          else
          {
            boltsData3US.HideAll(ret.UnVisibility);
            boltsData3.MyValidate(initialize, data, context, ret, plateSizeMethodTypes, ref plateIsModified, false);
            ret.UnVisibility[408] = true;
          }

          // Under Beams, the backing plate group and switch are hidden only for the Custom size
          // method.
          ret.UnVisibility[(int)myID.BackingPlateGroup] = plateSizeMethodTypes == PlateSizeMethodTypes.Custom;
          ret.UnVisibility[(int)myID.IsBackingPlate] = plateSizeMethodTypes == PlateSizeMethodTypes.Custom;

          break;
        // A beam to column flange connection shows no bolt layout and no backing plate, but shows
        // the plate weld fields.
        case ConnectionType.BeamAndColumnFlange:
          boltsData.HideAll(ret.UnVisibility);
          boltsData3.HideAll(ret.UnVisibility);
          boltsData3US.HideAll(ret.UnVisibility);
          weldData.SetPlateUnvisibility(false, data, ret.UnVisibility);

          ret.UnVisibility[(int)myID.BackingPlateGroup] = true;
          ret.UnVisibility[(int)myID.IsBackingPlate] = true;
          break;
        default:
          // Any other connection type throws; stored BeamAndColumnWeb data from versions below 3
          // is converted to BeamAndColumnFlange by VersionUpdate.
          throw new NotImplementedException("Not implemented connection type visibility.");
      }

      // Weld validation runs after the connection type visibility has been set.
      weldData.MyValidate(initialize, data, context, ret, ref plateIsModified);

      isChanged |= plateIsModified;

      if (isBackingPlate)
      {
        // The thickness is checked whenever the backing plate option is on, even when its fields
        // are hidden for the current connection type.
        res = PlateDataSubLib.ValidatePlateThickness(data.ReadObject<PlateMprlData>((int)myID.BackingPlateThickness).Thickness, myUnitsProvider);
        if (!string.IsNullOrEmpty(res))
        {
          ret.Message = res;
          return false;
        }
      }

      ret.UnVisibility[(int)myID.Version] = true;

      if (isChanged)
      {
        ret.ResData = data;
      }

      return true;
    }

    /// <summary>
    /// version update
    /// </summary>
    /// <param name="libData">Library item data</param>
    /// <param name="globalVersion">version from file</param>
    public override void VersionUpdate(LibItemData libData, int globalVersion)
    {
      // The weld helper migrates its own properties first; the steps below then run in order of
      // the version thresholds.
      weldData.VersionUpdate(libData, globalVersion);
      // Below version 3, BeamAndColumnWeb becomes BeamAndColumnFlange with weld 105 set to
      // NotSpecified. For every connection type, the flange weld then copies the type and size of
      // weld 105.
      if (globalVersion < 3)
      {
        var wdp = libData.ReadObject<WeldDataCmdProp>(105);
        if (libData.ReadEnum<ConnectionType>(256) == ConnectionType.BeamAndColumnWeb)
        {
          wdp.WeldType = WeldDataCmdProp.WeldTypeCode.NotSpecified;
          libData.WriteObject(105, wdp);
          libData.WriteEnum(256, ConnectionType.BeamAndColumnFlange);
        }

        var wp = libData.ReadObject<WeldDataCmdProp>((int)myID.WeldDataMemberFlanges);
        if (wp == null)
        {
          wp = new WeldDataCmdProp();
        }

        wp.WeldType = wdp.WeldType;
        wp.Size = wdp.Size;
        libData.WriteObject((int)myID.WeldDataMemberFlanges, wp);
      }

      // Below version 14, the bolt properties are converted to fastener data using the plate size
      // method stored in property 255.
      if (globalVersion < 14)
      {
        ConnectorsSubLibCmd.ConvertToFasteners(libData, libData, libData.ReadEnum<PlateSizeMethodTypes>(255), Fastener.Bolt);
      }

      // Only versions 15 and 16 go through UpdateToV17; lower versions do not.
      if (globalVersion < 17 && globalVersion > 14)
      {
        UpdateToV17(libData);
      }
    }

    /// <summary>
    /// Builds the RelatedEntity selection from the older type switch and its matching member or
    /// plate field. A type that is neither Beam nor Plate gives ActualId -1.
    /// </summary>
    public static void UpdateToV17(LibItemData libData)
    {
      // V17 => related item type switch
      SelectOpCmdProp testprop = libData.ReadObject<SelectOpCmdProp>((int)myID.RelatedMember);
      SelectOpCmdProp testprop2 = libData.ReadObject<SelectOpCmdProp>((int)myID.RelatedPlate);
      RequiredPartType reltype = libData.ReadEnum<RequiredPartType>((int)myID.RelatedItemType);
      int related = -1;
      if (reltype == RequiredPartType.Beam)
      {
        related = testprop.ActualId;
      }

      if (reltype == RequiredPartType.Plate)
      {
        related = testprop2.ActualId;
      }

      SelectOpCmdWithFilterSwitchProp bipc = new SelectOpCmdWithFilterSwitchProp
      {
        PartType = reltype,
        ActualId = related,
      };

      libData.WriteObject((int)myID.RelatedEntity, bipc);
    }

    public override void FromCM(LibItemData libData, EndPlateData cmdData, IConnectionEditorContext context)
    {
      // FromCM always stores version 1 in the Version property.
      libData.WriteInt((int)myID.Version, 1);

      // V17-> Related item type
      if (!string.IsNullOrEmpty(cmdData.RelatedPlate))
      {
        // The plate path is split into two ids and combined into one identifier. The older plate
        // and type fields are also written, so they agree with RelatedEntity.
        ConnectionTemplatesTools.ParsePartOperationId(cmdData.RelatedPlate, out uint a, out uint b);
        libData.WriteObject((int)myID.RelatedEntity, new SelectOpCmdWithFilterSwitchProp { ActualId = (int)ConnectionModelTools.GetIdentifier(a, b), PartType = RequiredPartType.Plate });
        libData.WriteObject((int)myID.RelatedPlate, new SelectOpCmdProp { ActualId = (int)ConnectionModelTools.GetIdentifier(a, b) });
        libData.WriteEnum((int)myID.RelatedItemType, RequiredPartType.Plate);
      }
      else
      {
        // Without a related plate, the related member path is resolved into a beam id for both
        // RelatedEntity and the older RelatedMember field.
        libData.WriteObject((int)myID.RelatedEntity, new SelectOpCmdWithFilterSwitchProp { ActualId = ParseBeamPath(cmdData.RelatedMember, context), PartType = RequiredPartType.Beam });
        libData.WriteObject((int)myID.RelatedMember, new SelectOpCmdProp { ActualId = ParseBeamPath(cmdData.RelatedMember, context) });
        libData.WriteEnum((int)myID.RelatedItemType, RequiredPartType.Beam);
      }

      libData.WriteObject((int)myID.Member1, new SelectOpCmdProp { ActualId = ParseBeamPath(cmdData.Member1, context) });
      libData.WriteObject((int)myID.Member2, new SelectOpCmdProp { ActualId = ParseBeamPath(cmdData.Member2, context) });

      libData.WriteEnum((int)myID.RemainingPart1, cmdData.RemainingPart1);

      basicPlateData.FromCM(libData, cmdData, context);

      libData.WriteBool((int)myID.CreateNotch, cmdData.CreateNotch);
      libData.WriteDouble((int)myID.NotchOffset, cmdData.NotchOffset);

      libData.WriteBool((int)myID.IsBackingPlate, cmdData.IsBackingPlate);
      // The thickness is multiplied by 1000 and formatted with two decimals, so 0.012 becomes
      // "12.00"; ToCM reads it back through the Thickness property.
      libData.WriteObject((int)myID.BackingPlateThickness, SimpleCssFactory.Plate_T((cmdData.BackingPlateThickness * 1000).ToString("F2")));
      libData.WriteDouble((int)myID.BackingPlateOffset, cmdData.BackingPlateOffset);
      libData.WriteDouble((int)myID.BackingPlateOffsetTop, cmdData.BackingPlateOffsetTop);
      libData.WriteDouble((int)myID.BackingPlateOffsetBottom, cmdData.BackingPlateOffsetBottom);

      boltsData.FromCM(libData, cmdData.Anchoring, context);

      // An empty FasteningData is created when only anchoring data is present, so the bolt layout
      // below receives an object.
      if (cmdData.Fastening == null && cmdData.Anchoring != null)
      {
        cmdData.Fastening = new FasteningData();
      }

      // The layout receiving the fastening data follows the same MaxSize rule as MyValidate.
      if (cmdData.PlateSizeMethod == PlateSizeMethodTypes.MaxSize)
      {
        boltsData3US.FromCM(libData, cmdData.Fastening, context);
      }
      else
      {
        boltsData3.FromCM(libData, cmdData.Fastening, context);
      }

      // Member and plate welds are imported only when welding is on and a member weld exists;
      // otherwise the stored weld properties are kept.
      if (cmdData.IsWeld && cmdData.MemberWeld != null)
      {
        weldData.FromCM(libData, cmdData.MemberWeld, cmdData.PlateWeld, context);
      }

      WeldDataCmdProp wd = null;
      // When there is no explicit flange weld, the member weld is copied; with neither, the stored
      // flange weld stays.
      if (cmdData.MemberFlangesWeld == null && cmdData.MemberWeld == null)
      {
        wd = libData.ReadObject<WeldDataCmdProp>((int)myID.WeldDataMemberFlanges);
      }
      else if (cmdData.MemberFlangesWeld == null)
      {
        // The weld material name is resolved against the connection data of the context.
        var material = ParseMaterial(cmdData.MemberWeld.WeldMaterialName, context.DataWs);
        wd = new WeldDataCmdProp { WeldType = (WeldDataCmdProp.WeldTypeCode)cmdData.MemberWeld.WeldType, Size = cmdData.MemberWeld.Size, Material = material };
      }
      else
      {
        var material = ParseMaterial(cmdData.MemberFlangesWeld.WeldMaterialName, context.DataWs);
        wd = new WeldDataCmdProp { WeldType = (WeldDataCmdProp.WeldTypeCode)cmdData.MemberFlangesWeld.WeldType, Size = cmdData.MemberFlangesWeld.Size, Material = material };
      }

      libData.WriteObject((int)myID.WeldDataMemberFlanges, wd);
    }

    public override void ToCM(EndPlateData cmdData, LibItemData libData, IConnectionEditorContext context)
    {
      // V17-> Related item type
      var ri = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.RelatedEntity);
      // Only the path matching the related entity's part type is filled, and the other path is set
      // to null.
      if (ri.PartType == RequiredPartType.Plate)
      {
        cmdData.RelatedMember = null;
        cmdData.RelatedPlate = LibCmdTools.GetPlatePath(ri.ActualId, context);
      }
      else
      {
        cmdData.RelatedPlate = null;
        cmdData.RelatedMember = LibCmdTools.GetBeamPathOrNull(ri.ActualId, context);
      }

      cmdData.Member1 = LibCmdTools.GetBeamPathOrNull(libData.ReadObject<SelectOpCmdProp>((int)myID.Member1).ActualId, context);
      cmdData.Member2 = LibCmdTools.GetBeamPathOrNull(libData.ReadObject<SelectOpCmdProp>((int)myID.Member2).ActualId, context);

      cmdData.RemainingPart1 = libData.ReadEnum<AddedMemberPartCode>((int)myID.RemainingPart1);

      // Plate data is written before the bolt layouts, mirroring the order in FromCM.
      basicPlateData.ToCM(cmdData, libData, context);

      cmdData.CreateNotch = libData.ReadBool((int)myID.CreateNotch);
      cmdData.NotchOffset = libData.ReadDouble((int)myID.NotchOffset);

      cmdData.IsBackingPlate = libData.ReadBool((int)myID.IsBackingPlate);
      cmdData.BackingPlateThickness = libData.ReadObject<PlateMprlData>((int)myID.BackingPlateThickness).Thickness;
      cmdData.BackingPlateOffset = libData.ReadDouble((int)myID.BackingPlateOffset);
      cmdData.BackingPlateOffsetTop = libData.ReadDouble((int)myID.BackingPlateOffsetTop);
      cmdData.BackingPlateOffsetBottom = libData.ReadDouble((int)myID.BackingPlateOffsetBottom);

      // The bolt layout that fills Fastening is chosen by the same MaxSize rule as in FromCM.
      if (libData.ReadEnum<PlateSizeMethodTypes>(255) == PlateSizeMethodTypes.MaxSize)
      {
        boltsData3US.ToCM(cmdData.Fastening, libData, context);
      }
      else
      {
        boltsData3.ToCM(cmdData.Fastening, libData, context);
      }

      if (cmdData.IsWeld)
      {
        weldData.ToCM(cmdData.MemberWeld, cmdData.PlateWeld, libData, context);
      }

      // The stored flange weld is copied into the existing MemberFlangesWeld object, with the
      // material name derived for the connection's design code.
      var wd = libData.ReadObject<WeldDataCmdProp>((int)myID.WeldDataMemberFlanges);

      cmdData.MemberFlangesWeld.WeldType = (WeldTypeCode)wd.WeldType;
      cmdData.MemberFlangesWeld.Size = wd.Size;
      cmdData.MemberFlangesWeld.WeldMaterialName = GetWeldMaterialName(wd, context.DataWs.HeaderData.DesignCode);
    }

    public override List<PropertyMapItem> GetPropertyMap()
    {
      // Extends the base map with entries linking the flange weld, properties 105, 106 and 151,
      // and the backing plate thickness to their part types and property value types.
      var ret = base.GetPropertyMap();
      ret.Add(new PropertyMapItem
      {
        PropertyID = (int)myID.WeldDataMemberFlanges,
        PartType = SyneLin.Connections.Model.ConnectionPartType.EndPlateConnectionWeld,
        PropertyType = typeof(WeldDataCmdProp)
      });
      ret.Add(new PropertyMapItem
      {
        PropertyID = 105,
        PartType = SyneLin.Connections.Model.ConnectionPartType.EndPlateConnectionPlateWeld,
        PropertyType = typeof(WeldDataCmdProp)
      });
      ret.Add(new PropertyMapItem
      {
        PropertyID = 106,
        PartType = SyneLin.Connections.Model.ConnectionPartType.EndPlateConnectionPlate,
        PropertyType = typeof(WeldDataCmdProp)
      });

      ret.Add(new PropertyMapItem
      {
        PropertyID = 151,
        PartType = SyneLin.Connections.Model.ConnectionPartType.EndPlateConnectionPlate,
        PropertyType = typeof(PlateMprlData)
      });
      ret.Add(new PropertyMapItem
      {
        PropertyID = (int)myID.BackingPlateThickness,
        PartType = SyneLin.Connections.Model.ConnectionPartType.BackingPlate,
        PropertyType = typeof(PlateMprlData)
      });
      return ret;
    }

    /// <summary>
    /// Editor data
    /// </summary>
    /// <param name="libData">Library item data</param>
    /// <returns>List of editor data</returns>
    public override List<DataRec> AnchoringEditorData(LibItemData libData)
    {
      var ret = new List<DataRec>();
      // One editor record is returned, taken from the same bolt layout that MyValidate shows for
      // the current plate size method.
      if (libData.ReadEnum<PlateSizeMethodTypes>(255) == PlateSizeMethodTypes.MaxSize)
      {
        ret.Add(boltsData3US.AnchoringEditorData(libData));
      }
      else
      {
        ret.Add(boltsData3.AnchoringEditorData(libData));
      }

      return ret;
    }
  }
}
