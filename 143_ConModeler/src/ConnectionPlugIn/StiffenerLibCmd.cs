/*
 * Declares the editor command for stiffener plates on a connection member. It defines the dialog
 * fields, fills and validates them, and moves values between the dialog's LibItemData and a
 * StiffenerData command object. CreateMyDefine registers every field under a myID key, and two
 * shared sub-libraries add plate fields in the middle and weld fields at the end.
 * InitializeOperation picks a member and a reference entity from the operation's beams, then calls
 * CleanUpDefaultValues to seed weld and plate defaults. MyValidate rejects bad input and hides
 * fields that do not apply to the member type, while FromCM and ToCM copy field by field in both
 * directions and delegate to the same sub-libraries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.Common;
using SyneLin.WsLib;
using ConModeler.Properties;
using System.Runtime.InteropServices;
using SyneLin.Connections.Model;
using C = ConModeler.ConnectionPlugIn;
using CI.Geometry2D.Shapes.Steel;
using SyneLin.Connections.Data;
using CI.Common.UnitConverters;
using CI.Mathematics;
using CI.Geometry2D.Shapes.Extensions;
using SyneLin.Connections.Commands;
using GALVENO.StructModel.Libraries.Material;
using CI.ApplicationSettings.PreDesign;
using static GALVENO.Extension;

namespace ConModeler.ConnectionPlugIn
{
#pragma warning disable 1591

  /// <summary>
  /// Represents the class for stiffener dialog box.
  /// </summary>
  [Guid("6dcb734a-a964-4a82-94b7-1e80b7431d46")]
  public class StiffenerLibCmd : LibCommandItem<StiffenerData>
  {
    #region Own IDs

    /// <summary>
    /// Each value is the key under which a field is read and written in LibItemData, so two entries
    /// sharing a value would read and overwrite the same stored field; VersionUpdate also checks
    /// the stored keys by these values.
    /// </summary>
    public enum myID //id very important - no repetation
    {
      MainGroup = 0,
      Member = 1,
      Position = 2,
      Rotation = 3,
      Number = 4,
      Delta = 5,
      Gap = 6,
      WeldGroup = 7,
      WeldType = 8,
      WeldThickness = 9,
      ReferenceMember = 10,
      ReferenceBoundingBoxSide = 11,
      LocationCode = 12,
      StiffenerWidth = 13,
      ChamferCorners = 14,
      ChamferSize = 15,
      OffsetTop = 16,
      OffsetBottom = 17,
      TubeStiffShape = 18,
      TubeCircStiffDiam = 19,
      TubeRectStiffHeight = 20,
      TubeRectStiffWidth = 21,
      TubeRectStiffRotation = 22,
      IsCapPlate = 23,
      CapOffset = 24,
      RemainingPart = 25,
      ReferenceEntity = 26,
    }


    #endregion




    #region Ownsublib

    /// <summary>
    /// Plate sub-library shared by all instances; its define, validate, FromCM and ToCM steps are
    /// called from the matching methods here, so the plate fields follow the same life cycle as
    /// this command's own fields.
    /// </summary>
    private static PlateDataSubLib basicPlateData;

    /// <summary>
    /// Weld sub-library, also static and shared; its fields are appended last in CreateMyDefine, it
    /// runs last in FromCM and ToCM and first in VersionUpdate.
    /// </summary>
    private static WeldSubLibCmd myWeld;

    #endregion







    #region Constructors

    /// <summary>
    /// Runs once before first use, so both sub-libraries exist before any instance method calls
    /// them.
    /// </summary>
    static StiffenerLibCmd()
    {
      myWeld = new WeldSubLibCmd();
      basicPlateData = new PlateDataSubLib();
    }

    /// <summary>
    /// A units provider is created only when none is set yet, so an existing one is kept and the
    /// plate define in CreateMyDefine receives a provider.
    /// </summary>
    public StiffenerLibCmd(IConnectionEditorContextProvider contextProvider) : base(contextProvider)
    {
      if (myUnitsProvider == null)
        myUnitsProvider = new UnitsProvider();
    }
    #endregion

    /// <summary>
    /// Registers the dialog fields in a fixed sequence: main group, member, remaining part,
    /// reference member and entity, bounding-box side, then the plate sub-library fields, then
    /// location, placement, tube and cap options, repetition, chamfer and finally the weld fields.
    /// Rounding falls back to the PreferredRounding default when there is no context, and it only
    /// affects the default tube sizes and spacing.
    /// </summary>
    public override void CreateMyDefine(LibItemDefine def)
    {
      PreferredRounding prefRound = default(PreferredRounding);
      if (myContextProvider != null && myContextProvider.ActualContext != null)
        prefRound = myContextProvider.ActualContext.Rounding;

      def.AddGroupe((int)myID.MainGroup, SyneLin.Connections.Properties.Resources.CmdName_StiffenerHeader, SyneLin.Connections.Properties.Resources.CmdName_StiffenerTT);
      def.AddObject((int)myID.Member, Resources.Cmd_Member, Resources.Cmd_Stiff_MemTT, new SelectOpCmdProp(), true);
      def.AddEnum((int)myID.RemainingPart, Resources.Cmd_PltCut_RemainingPart, Resources.Cmd_PltCut_RemainingPartTT, AddedMemberPartCode.Auto, LibCmdDefines.AddedMemberPartPlusMininusDefine);
      def.AddObject((int)myID.ReferenceMember, Resources.Cmd_RelatedItem, Resources.StiffenerCmd_ReferenceMemberTT, new SelectOpCmdProp(), true);
      // The reference entity selects a beam by default and carries the serialized
      // ConnectionPartBeamPlateLst as its list of part types; ToCM turns it into a plate or beam
      // path depending on the stored PartType.
      def.AddObject((int)myID.ReferenceEntity, Resources.Cmd_RelatedItem, Resources.Cmd_RelatedItem, new SelectOpCmdWithFilterSwitchProp() { PartType = RequiredPartType.Beam }, true, TypeUnit.None, DataSerializer.WriteBIN(LibCmdDefines.ConnectionPartBeamPlateLst, typeof(RequiredPartTypeDescritionArray)));
      def.AddEnum((int)myID.ReferenceBoundingBoxSide, Resources.StiffenerCmd_PosAccordingRefMem, Resources.StiffenerCmd_PosAccordingRefMemTT, PlateSideCode.CenterLine, LibCmdDefines.PlateSideLowUpBothCentDefine);

      basicPlateData.AddMyDefine(def, myContextProvider.ActualContext, myUnitsProvider);

      def.AddEnum((int)myID.LocationCode, Resources.LocationCaption, Resources.CmdStiff_LocationTT, PositionCode.BetweenLegs, LibCmdDefines.FrontRearBothEndDefine);

      def.AddDouble((int)myID.Position, Resources.Cmd_PositionX, Resources.Cmd_StiffenerPosTT, 0, TypeUnit.Dist);
      def.AddDouble((int)myID.Rotation, Resources.Cmd_Inclination, Resources.CmdStiff_InclinationTT, 0, TypeUnit.Angle);
      def.AddDouble((int)myID.StiffenerWidth, Resources.Cmd_Width, Resources.CmdStiff_WidthTT, 0, TypeUnit.Dist);
      def.AddDouble((int)myID.OffsetTop, Resources.Cmd_Stiff_OffsetTop, Resources.Cmd_Stiff_OffsetTopTT, 0, TypeUnit.Dist);
      def.AddDouble((int)myID.OffsetBottom, Resources.Cmd_Stiff_OffsetBottom, Resources.Cmd_Stiff_OffsetBottomTT, 0, TypeUnit.Dist);
      def.AddBool((int)myID.IsCapPlate, Resources.Tongue_TypeLid, string.Empty, false);
      def.AddEnum((int)myID.TubeStiffShape, Resources.ShapeCaption, Resources.ShapeCaption, PlateShapeCode.Circular, LibCmdDefines.ShapeCodeRectCircleProfileDefine);
      // Default tube diameter, width and height start from 0.2 snapped by GetClosestDefaultSize to
      // the preferred rounding; InitializeOperation later replaces the diameter with one derived
      // from the tube radius.
      def.AddDouble((int)myID.TubeCircStiffDiam, Resources.Diameter, Resources.Diameter, CI.Common.DefaultSizeHelper.GetClosestDefaultSize(0.2, prefRound), TypeUnit.Dist);
      def.AddDouble((int)myID.TubeRectStiffWidth, Resources.Width, Resources.Width, CI.Common.DefaultSizeHelper.GetClosestDefaultSize(0.2, prefRound), TypeUnit.Dist);
      def.AddDouble((int)myID.TubeRectStiffHeight, Resources.Height, Resources.Height, CI.Common.DefaultSizeHelper.GetClosestDefaultSize(0.2, prefRound), TypeUnit.Dist);
      def.AddDouble((int)myID.TubeRectStiffRotation, Resources.Rotation, Resources.Rotation, 0, TypeUnit.Angle);
      def.AddObject((int)myID.CapOffset, Resources.CapOffset, null, new OffsetCmdProp(0), false, TypeUnit.Dist);
      // Number defaults to one stiffener; MyValidate rejects values below one and hides Delta
      // unless there are at least two.
      def.AddInt((int)myID.Number, Resources.Cmd_Repeated, Resources.CmdStiff_RepeatedTT, 1);
      def.AddDouble((int)myID.Delta, Resources.Cmd_DeltaX, Resources.CmdStiff_DeltaXTT, CI.Common.DefaultSizeHelper.GetClosestDefaultSize(0.1, prefRound), TypeUnit.Dist);
      def.AddDouble((int)myID.Gap, Resources.GapCaption, Resources.CmdStiff_GapCaptionTT, 0, TypeUnit.Dist);
      def.AddBool((int)myID.ChamferCorners, Resources.Cmd_Stiff_Tapered, Resources.Cmd_Stiff_TaperedTT, true);
      def.AddDouble((int)myID.ChamferSize, Resources.Cmd_Stiff_TaperSize, Resources.Cmd_Stiff_TaperSizeTT, 0, TypeUnit.Dist);

      // Weld fields default to a double fillet; CleanUpDefaultValues later overwrites type and
      // size from the model.
      myWeld.AddMyDefine(def, WeldDataCmdProp.WeldTypeCode.DoubleFillet, Resources.AllWelds, Resources.AllWeldsTT, false, myContextProvider.ActualContext);
    }

    /// <summary>
    /// Seeds weld type, weld size, plate thickness and material into libData. Nothing is written
    /// without connection data or when the selected member has no plate. With cleanup false the
    /// unit-based presets are written unchanged; with cleanup true the values come from the
    /// operation's existing plate and welds, and that plate's thickness in the model is overwritten
    /// with the rounded value.
    /// </summary>
    public override void CleanUpDefaultValues(LibItemData libData, IConnectionEditorContext context, IPDSettings pDSettings, bool cleanup = true)
    {
      ConnectionDataContract connData = context?.DataWs;
      if (connData == null)
        return;

      // The unit setting only switches between the two preset pairs of weld size and plate
      // thickness used as fallbacks.
      bool isMili = pDSettings.PreferredRounding == PreferredRounding.Millimetres;

      int currentOperationId = GetOperationID(libData);
      //List members of the same operations
      List<IConnectedBeam> currOperationBeams = context.ConnectionModel.Beams.Values.Where(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId)).ToList();

      SelectOpCmdProp member = libData.ReadObject<SelectOpCmdProp>((int)myID.Member);
      // The member is looked up only among this operation's beams by its operation id; if none
      // matches, sm and p are null and the method writes nothing.
      IConnectedBeam sm = currOperationBeams.Find(b => b.OperationId == member.ActualId);
      IPlate p = sm?.Plates.Values.FirstOrDefault();
      if (p != null)
      {
        double stifWeldSize = isMili ? 0.00635 : 0.004d; //1/4 inch
        double stifPlateThick = isMili ? 0.0127 : 0.012; // 1/2 inch;
        WeldDataCmdProp.WeldTypeCode stifWeldType = WeldDataCmdProp.WeldTypeCode.DoubleFillet;
        IPlate existingP = null;
        if (cleanup)
        {
          // Only a part of this operation that passes IsPlate counts as the existing stiffener
          // plate, and the first such part is taken.
          existingP = context.ConnectionModel.AllPlates?.Values?.FirstOrDefault(plt => plt.OperationId == currentOperationId && IsPlate(plt));
          IEnumerable<IWeld> iWelds = ConnectedBeamTools.GetWeldsForOperationAndMember(context.ConnectionModel, currentOperationId, existingP).Item1;
          (double, double) thickAndGap = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, iWelds, null);
          // Only the first value of the pair, the weld size, is used; it is pushed onto every weld
          // found so the model agrees with what is written to libData.
          stifWeldSize = thickAndGap.Item1;
          iWelds?.ForEach(w => w.Size = stifWeldSize);
          IWeld firstWeld = iWelds?.FirstOrDefault();
          if (firstWeld != null)
          {
            // For a hollow member the type is read after WeldTools.SetWeldPosition has been
            // applied to a clone placed on the member, rather than to the first weld itself.
            if (sm.IsHollowSection())
            {
              IWeld outWeld = firstWeld.Clone();
              WeldTools.SetWeldPosition(outWeld, sm);
              stifWeldType = (WeldDataCmdProp.WeldTypeCode)outWeld.WeldType;
            }
            else
            {
              stifWeldType = (WeldDataCmdProp.WeldTypeCode)firstWeld.WeldType;
            }
          }
          else
          {
            // Without any weld the size becomes zero and the type NotSpecified instead of the
            // preset double fillet.
            stifWeldSize = 0;
            stifWeldType = WeldDataCmdProp.WeldTypeCode.NotSpecified;
          }
          
          if (existingP != null && existingP?.Thickness != 0)
          {
            // The existing thickness is rounded up to the plate-thickness precision, e.g. 0.0115
            // with a precision of 0.001 becomes 0.012.
            stifPlateThick = CI.Mathematics.Rounding.Mround2(existingP.Thickness, pDSettings.PrecisionRoundingPltThickness, "up");
          }
          else
          {
            stifPlateThick = isMili ? 0.0127 : 0.012;
          }
            

          //Write Thickness
          if (existingP != null)
            existingP.Thickness = stifPlateThick;
        }

        // The weld is written against the existing stiffener plate when one was found, otherwise
        // against the member's first plate; the material follows the same choice.
        libData.WriteWeld(stifWeldType, stifWeldSize, existingP ?? p, connData);

        libData.WritePlateThickness(stifPlateThick);
        libData.WriteMaterial(existingP?.Material ?? p.Material);
      }
    }

    /// <summary>
    /// Fills Member, the tube diameter and ReferenceEntity from the operation's beams, then seeds
    /// defaults through CleanUpDefaultValues with cleanup off, so the model's welds and plate
    /// thickness are left as they are.
    /// </summary>
    public override void InitializeOperation(LibItemData libData, ConnectionCmdData cmdData, IConnectionEditorContext context, IPDSettings pDSettings)
    {
      int currentOperationId = GetOperationID(libData);

      //List members of the same operations
      List<IConnectedBeam> currOperationBeams = context.ConnectionModel.Beams.Values.Where(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId)).ToList();

      SelectOpCmdProp member = libData.ReadObject<SelectOpCmdProp>((int)myID.Member);
      SelectOpCmdWithFilterSwitchProp referenceEntity = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.ReferenceEntity);

      // A continuous beam is preferred as the member; only without one is the first ended beam
      // taken, and with neither the stored ActualId is kept.
      IConnectedBeam streightMember = currOperationBeams.Find(beam => beam.IsContinuous());

      IConnectedBeam firstEndedBeam = currOperationBeams.Find(beam => !ConnectedBeamTools.IsContinuous(beam));
      IConnectedBeam refMember = currOperationBeams.Find(beam => beam != firstEndedBeam);
      var continuousBeams = currOperationBeams.Where(beam => beam.IsContinuous());
      var endedBeams = currOperationBeams.Where(beam => !beam.IsContinuous());
      if (streightMember != null)
      {
        member.ActualId = streightMember.OperationId;
      }
      else if (firstEndedBeam != null)
      {
        member.ActualId = firstEndedBeam.OperationId;
      }
      libData.WriteObject((int)myID.Member, new SelectOpCmdProp() { ActualId = member.ActualId });
      // Only a member whose first cross-section component is a circular hollow section gets a
      // computed diameter: twice the radius plus 0.1, rounded up, e.g. radius 0.05 gives 0.2
      // before rounding.
      CssSteelCircularHollow tubeGeometry = currOperationBeams.Find(b => b.OperationId == member.ActualId)?.CrossSection.Components.Items[0].Geometry as CssSteelCircularHollow;
      if (tubeGeometry != null)
      {
        double diameter = tubeGeometry.Radius * 2 + 0.1;
        diameter = CI.Mathematics.Rounding.Mround2(diameter, pDSettings.PrecisionRoundingPlate, "up");
        libData.WriteDouble((int)myID.TubeCircStiffDiam, diameter);
      }


      // The reference is cleared to 0 for a single beam or when every beam is continuous; when all
      // are ended it is the first beam other than firstEndedBeam, and in a mixed set it is the
      // first ended beam.
      if (currOperationBeams.Count == 1 || continuousBeams?.Count() == currOperationBeams.Count)
      {
        referenceEntity.ActualId = 0;
      }
      else if (endedBeams?.Count() == currOperationBeams.Count)
      {
        referenceEntity.ActualId = refMember?.OperationId ?? 0;

      }
      else
      {
        referenceEntity.ActualId = firstEndedBeam?.OperationId ?? 0;
      }

      // A new selection object is written so the part type is reset to Beam whatever was stored
      // before.
      referenceEntity = new SelectOpCmdWithFilterSwitchProp() { PartType = RequiredPartType.Beam, ActualId = referenceEntity.ActualId };
      libData.WriteObject((int)myID.ReferenceEntity, referenceEntity);

      CleanUpDefaultValues(libData, context, pDSettings, false);
    }

    /// <summary>
    /// Returns false with a message for fewer than one stiffener, a weld error, or a cap offset
    /// with more than one value in its first row; otherwise it marks fields to hide in ret and
    /// returns true. Plate and weld sub-libraries validate in between, and ResData is set only when
    /// the weld check passes.
    /// </summary>
    public override bool MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret)
    {
      int currentOperationId = GetOperationID(data);
      int removed = data.ReadInt((int)myID.Number);
      if (removed < 1)
      {
        ret.Message = Resources.Cmd_Stiff_InvalidNumberErr;
        return false;
      }

      // ReferenceMember is hidden here; the reference is edited through ReferenceEntity, which
      // VersionUpdate fills from it for old data.
      ret.UnVisibility[(int)myID.ReferenceMember] = true;


      SelectOpCmdWithFilterSwitchProp refEntityData = data.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.ReferenceEntity);
      if (refEntityData.PartType == RequiredPartType.Beam)
      {
        LibCmdTools.SetFilterForBeam(data, context, currentOperationId, ret, refEntityData, (int)myID.ReferenceEntity, true);
      }
      else
      {
        LibCmdTools.SetFilterForPlate(data, context, currentOperationId, ret, refEntityData, (int)myID.ReferenceEntity);
      }

      SelectOpCmdProp stiffData = data.ReadObject<SelectOpCmdProp>((int)myID.Member);
      // An unset member falls back to the first beam's Id from the connection data for filtering;
      // this fallback is not written back to data.
      if (stiffData.ActualId == 0)
      {
        stiffData.ActualId = context.DataWs.Beams.First().Value.Id;
      }

      LibCmdTools.SetFilterForBeam(data, context, currentOperationId, ret, stiffData, (int)myID.Member);

      // RemainingPart stays visible only when the member id has the 0x40000000 bit set.
      if ((stiffData.ActualId & 0x40000000) == 0)
      {
        ret.UnVisibility[(int)myID.RemainingPart] = true;

      }

      //Beam Tubeular
      bool isBeamHollow = false;
      // A non-positive id or a beam that cannot be resolved is treated as not hollow.
      if (stiffData.ActualId > 0)
      {
        IConnectedBeam b = context.ConnectionModel.BeamByOperationId(stiffData.ActualId);
        if (b != null)
        {
          isBeamHollow = b.IsHollowSection();
        }
      }

      bool basicPlateValues = true;
      basicPlateData.MyValidate(initialize, data, context, ret, ref basicPlateValues);

      bool _weldOK = true;
      // A non-null string from the weld sub-library is an error message and stops validation
      // before any of the visibility rules below.
      string errN = myWeld.MyValidate(initialize, data, context, ret, ref _weldOK);
      if (errN != null)
      {
        ret.Message = errN;
        return false;
      }
      else
      {
        if (_weldOK)
          ret.ResData = data;
      }

      if (removed < 2)
      {
        ret.SetUnVisibility((int)myID.Delta, true);
      }

      // For a hollow member the cap-plate and tube-shape fields drive visibility and the
      // open-section layout fields are hidden; otherwise the tube and cap fields are hidden.
      if (isBeamHollow)
      {
        ret.SetUnVisibility((int)myID.ReferenceEntity, true);
        ret.SetUnVisibility((int)myID.ReferenceBoundingBoxSide, true);

        bool isCapPlate = data.ReadBool((int)myID.IsCapPlate);
        // A cap plate hides the tube sizes, gap, count, position and shape and keeps CapOffset; a
        // plain tube stiffener hides CapOffset instead.
        if (isCapPlate)
        {
          ret.UnVisibility[(int)myID.TubeCircStiffDiam] = true;
          ret.UnVisibility[(int)myID.TubeRectStiffRotation] = true;
          ret.UnVisibility[(int)myID.TubeRectStiffWidth] = true;
          ret.UnVisibility[(int)myID.TubeRectStiffHeight] = true;
          ret.UnVisibility[(int)myID.Gap] = true;
          ret.UnVisibility[(int)myID.Number] = true;
          ret.UnVisibility[(int)myID.Position] = true;
          ret.UnVisibility[(int)myID.TubeStiffShape] = true;
        }
        else
        {
          ret.UnVisibility[(int)myID.CapOffset] = true;
        }

        PlateShapeCode PlateShapeCode = data.ReadEnum<PlateShapeCode>((int)myID.TubeStiffShape);

        // Circular shows only the diameter, Profile hides all tube sizes and the gap, and any
        // other shape shows width and height but not diameter or rotation.
        switch (PlateShapeCode)
        {
          case SyneLin.Connections.Data.PlateShapeCode.Circular:
            ret.UnVisibility[(int)myID.TubeRectStiffWidth] = true;
            ret.UnVisibility[(int)myID.TubeRectStiffHeight] = true;
            ret.UnVisibility[(int)myID.TubeRectStiffRotation] = true;
            break;
          case SyneLin.Connections.Data.PlateShapeCode.Profile:
            ret.UnVisibility[(int)myID.TubeCircStiffDiam] = true;
            ret.UnVisibility[(int)myID.TubeRectStiffRotation] = true;
            ret.UnVisibility[(int)myID.TubeRectStiffWidth] = true;
            ret.UnVisibility[(int)myID.TubeRectStiffHeight] = true;
            ret.UnVisibility[(int)myID.Gap] = true;
            break;
          default:
            ret.UnVisibility[(int)myID.TubeCircStiffDiam] = true;
            ret.UnVisibility[(int)myID.TubeRectStiffRotation] = true;
            break;
        }

        ret.UnVisibility[(int)myID.LocationCode] = true;
        ret.UnVisibility[(int)myID.Rotation] = true;
        ret.UnVisibility[(int)myID.StiffenerWidth] = true;  // "Width"
        ret.UnVisibility[(int)myID.OffsetTop] = true;
        ret.UnVisibility[(int)myID.OffsetBottom] = true;
        ret.UnVisibility[(int)myID.ChamferSize] = true;
        ret.UnVisibility[(int)myID.ChamferCorners] = true;

        if (isCapPlate)
        {
          OffsetCmdProp offsets = data.ReadObject<OffsetCmdProp>((int)myID.CapOffset);
          // A cap offset may hold one value in its first row: extra values are dropped, the
          // trimmed offset is written into ResData and validation fails with a format message,
          // e.g. a first row of 10 and 20 becomes just 10.
          if (offsets?.Value != null && offsets.Value.Count > 0 && offsets.Value[0].Count > 1)
          {
            offsets.Value[0] = offsets.Value[0].Take(1).ToList();

            ret.ResData.WriteObject<OffsetCmdProp>((int)myID.CapOffset, offsets);
            ret.Message = Resources.InvalidStringFormat;
            return false;
          }
        }


      }
      else
      {
        ret.SetUnVisibility((int)myID.TubeStiffShape, true);
        ret.SetUnVisibility((int)myID.TubeCircStiffDiam, true);
        ret.SetUnVisibility((int)myID.TubeRectStiffHeight, true);
        ret.SetUnVisibility((int)myID.TubeRectStiffWidth, true);
        ret.SetUnVisibility((int)myID.TubeRectStiffRotation, true);
        ret.UnVisibility[(int)myID.IsCapPlate] = true;
        ret.UnVisibility[(int)myID.CapOffset] = true;

        SelectOpCmdWithFilterSwitchProp refEntData = data.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.ReferenceEntity);
        // Without a reference entity, an id below 1, the bounding-box side is hidden.
        if (refEntData.ActualId < 1)
        {
          ret.SetUnVisibility((int)myID.ReferenceBoundingBoxSide, true);
        }

        PositionCode location = data.ReadEnum<PositionCode>((int)myID.LocationCode);
        // Location End hides position, rotation, count, gap and chamfer fields, while width and
        // offsets stay visible.
        if (location == PositionCode.End)
        {
          ret.UnVisibility[(int)myID.Position] = true;
          ret.UnVisibility[(int)myID.Rotation] = true;
          ret.UnVisibility[(int)myID.Number] = true;
          ret.UnVisibility[(int)myID.Gap] = true;
          ret.UnVisibility[(int)myID.ChamferSize] = true;
          ret.UnVisibility[(int)myID.ChamferCorners] = true;
        }
      }


      return true;
    }

    /// <summary>
    /// Weld data is upgraded first by the weld sub-library. Data older than version 27 gets its
    /// ReferenceMember beam id copied into ReferenceEntity as a Beam-type selection, but only when
    /// a ReferenceEntity key already exists in the stored data.
    /// </summary>
    public override void VersionUpdate(LibItemData libData, int globalVersion)
    {
      myWeld.VersionUpdate(libData, globalVersion);

      if (globalVersion < 27)
      {
        SelectOpCmdProp data = libData.ReadObject<SelectOpCmdProp>((int)myID.ReferenceMember);
        SelectOpCmdWithFilterSwitchProp selWithSwitch = new SelectOpCmdWithFilterSwitchProp() { PartType = RequiredPartType.Beam, ActualId = data.ActualId };
        int typeID = (int)myID.ReferenceEntity;
        if (libData.Data.ContainsKey(typeID))
          libData.WriteObject(typeID, selWithSwitch);
      }

    }

    /// <summary>
    /// Copies a StiffenerData into the dialog fields; member paths become operation ids, the
    /// reference entity is resolved as beam or plate by LibCmdTools, and weld data is copied last.
    /// </summary>
    public override void FromCM(LibItemData libData, StiffenerData cmdData, IConnectionEditorContext context)
    {
      //from ConnectionModel to Command manager
      basicPlateData.FromCM(libData, cmdData, context);
      libData.WriteObject((int)myID.Member, new SelectOpCmdProp() { ActualId = LibCommandItem<StiffenerData>.ParseBeamPath(cmdData.MemberPath, context) });
      libData.WriteEnum<AddedMemberPartCode>((int)myID.RemainingPart, cmdData.RemainingPart);

      libData.WriteObject((int)myID.ReferenceMember, new SelectOpCmdProp() { ActualId = LibCommandItem<StiffenerData>.ParseBeamPath(cmdData.ReferenceMemberPath, context) });
      LibCmdTools.WriteBeamOrPlateSelection(libData, context, cmdData.ReferenceEntityPath, (int)myID.ReferenceEntity, new SelectOpCmdWithFilterSwitchProp());
      
      libData.WriteEnum((int)myID.ReferenceBoundingBoxSide, cmdData.ReferenceBoundingBoxSide);
      libData.WriteDouble((int)myID.Position, cmdData.PosOnMember);
      libData.WriteDouble((int)myID.Rotation, cmdData.Rotation);
      libData.WriteInt((int)myID.Number, cmdData.NumberOfStiffeners);
      libData.WriteDouble((int)myID.Delta, cmdData.Delta);
      libData.WriteDouble((int)myID.Gap, cmdData.Gap);
      libData.WriteEnum((int)myID.LocationCode, cmdData.Location);
      libData.WriteDouble((int)myID.StiffenerWidth, cmdData.StiffenerWidth);
      libData.WriteDouble((int)myID.OffsetTop, cmdData.OffsetTop);
      libData.WriteDouble((int)myID.OffsetBottom, cmdData.OffsetBottom);
      libData.WriteDouble((int)myID.ChamferSize, cmdData.ChamferSize);
      libData.WriteBool((int)myID.ChamferCorners, cmdData.ChamferCorners);
      libData.WriteBool((int)myID.IsCapPlate, cmdData.IsCapPlate);
      libData.WriteEnum((int)myID.TubeStiffShape, cmdData.TubeStiffShape);
      libData.WriteDouble((int)myID.TubeCircStiffDiam, cmdData.TubeCircStiffDiam);
      libData.WriteDouble((int)myID.TubeRectStiffWidth, cmdData.TubeRectStiffWidth);
      libData.WriteDouble((int)myID.TubeRectStiffHeight, cmdData.TubeRectStiffHeight);
      libData.WriteDouble((int)myID.TubeRectStiffRotation, cmdData.TubeRectStiffRotation);
      // The stored OffsetCmdProp is read and only its Value replaced, so its other settings stay
      // as defined.
      OffsetCmdProp offs = libData.ReadObject<OffsetCmdProp>((int)myID.CapOffset);
      offs.Value = cmdData.CapPlateOffset;
      libData.WriteObject((int)myID.CapOffset, offs);


      myWeld.FromCM(libData, cmdData.Weld, context);
    }

    /// <summary>
    /// Copies the dialog fields back into StiffenerData, the reverse of FromCM, then applies
    /// overrides for cap plates and uncoiled members before the weld sub-library writes the weld.
    /// </summary>
    public override void ToCM(StiffenerData cmdData, LibItemData libData, IConnectionEditorContext context)
    {
      //from Command manager to ConnectionModel
      int membOperationId = libData.ReadObject<SelectOpCmdProp>((int)myID.Member).ActualId;
      cmdData.MemberPath = LibCmdTools.GetBeamPath(membOperationId, context);

      cmdData.RemainingPart = libData.ReadEnum<AddedMemberPartCode>((int)myID.RemainingPart);
      SyneLin.Connections.Model.IConnectedBeam selectedBeam = context.ConnectionModel.BeamByOperationId(membOperationId);

      basicPlateData.ToCM(cmdData, libData, context);

      SelectOpCmdWithFilterSwitchProp refEntity = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.ReferenceEntity);

      // Only Plate and Beam selections set a path; any other part type leaves ReferenceEntityPath
      // as it was.
      if (refEntity.PartType == RequiredPartType.Plate)
        cmdData.ReferenceEntityPath = LibCmdTools.GetPlatePathOrNull(refEntity.ActualId);
      else if (refEntity.PartType == RequiredPartType.Beam)
        cmdData.ReferenceEntityPath = LibCmdTools.GetBeamPathOrNull(refEntity.ActualId, context);
      

      cmdData.ReferenceBoundingBoxSide = libData.ReadEnum<SyneLin.Connections.Data.PlateSideCode>((int)myID.ReferenceBoundingBoxSide);
      cmdData.PosOnMember = libData.ReadDouble((int)myID.Position);
      cmdData.Rotation = libData.ReadDouble((int)myID.Rotation);
      cmdData.NumberOfStiffeners = libData.ReadInt((int)myID.Number);
      cmdData.Delta = libData.ReadDouble((int)myID.Delta);
      cmdData.Gap = libData.ReadDouble((int)myID.Gap);
      cmdData.Location = libData.ReadEnum<PositionCode>((int)myID.LocationCode);
      cmdData.StiffenerWidth = libData.ReadDouble((int)myID.StiffenerWidth);
      cmdData.OffsetTop = libData.ReadDouble((int)myID.OffsetTop);
      cmdData.OffsetBottom = libData.ReadDouble((int)myID.OffsetBottom);
      cmdData.ChamferSize = libData.ReadDouble((int)myID.ChamferSize);
      cmdData.ChamferCorners = libData.ReadBool((int)myID.ChamferCorners);
      cmdData.IsCapPlate = libData.ReadBool((int)myID.IsCapPlate);
      cmdData.TubeStiffShape = libData.ReadEnum<PlateShapeCode>((int)myID.TubeStiffShape);
      cmdData.TubeCircStiffDiam = libData.ReadDouble((int)myID.TubeCircStiffDiam);
      cmdData.TubeRectStiffWidth = libData.ReadDouble((int)myID.TubeRectStiffWidth);
      cmdData.TubeRectStiffHeight = libData.ReadDouble((int)myID.TubeRectStiffHeight);
      cmdData.TubeRectStiffRotation = libData.ReadDouble((int)myID.TubeRectStiffRotation);
      cmdData.CapPlateOffset = libData.ReadObject<OffsetCmdProp>((int)myID.CapOffset).Value;
      // A cap plate always gets no gap and the Profile shape, whatever the hidden fields hold.
      if (cmdData.IsCapPlate)
      {
        cmdData.Gap = 0;
        cmdData.TubeStiffShape = PlateShapeCode.Profile;
      }

      // An uncoiled member drops the reference entity and the rotation; a missing beam counts as
      // not uncoiled.
      if (selectedBeam?.IsUncoiled == true)
      {
        cmdData.ReferenceEntityPath = null;
        cmdData.Rotation = 0;
      }

      myWeld.ToCM(cmdData.Weld, libData, context);

    }
    #region Auxiliary Methods

    /// <summary>
    /// Accepts parts typed Plate or whose raw part type is 32768; CleanUpDefaultValues uses it to
    /// find the operation's existing plate.
    /// </summary>
    static bool IsPlate(IPlate plt)
    {
      return (plt.PartType == ConnectionPartType.Plate || (int)plt.PartType == 32768);
    }


    #endregion


  }
#pragma warning restore 1591
}
