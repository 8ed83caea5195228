/*
 * Maps a cut operation, where a member is cut by a beam, plate or work plane, between a
 * property-editor library item and a CutBeamByBeamData contract. The item's values sit in
 * LibItemData slots keyed by the myID numbers. CreateMyDefine declares those slots. MyValidate
 * runs on edits: it fills default selections, sets selection filters and decides which properties
 * are hidden. FromCM writes a contract into the slots, ToCM reads it back, and VersionUpdate
 * migrates older stored items. Web weld properties are handled by one static WeldSubLibCmd, and
 * the CuttingEnity slot is the one cutting-object selection that validation and ToCM read.
 */
namespace ConModeler.ConnectionPlugIn
{
  using CI.ApplicationSettings.PreDesign;
  using ConModeler.ConnectionPlugIn.DataContract;
  using SyneLin.Connections;
  using SyneLin.Connections.Data;
  using SyneLin.Connections.Model;
  using SyneLin.Connections.Properties;
  using SyneLin.Connections.Tools.Validation;
  using SyneLin.Common;
  using SyneLin.WsLib;
  using SyneLin.WsLibCssService;
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Runtime.InteropServices;

  /// <summary>
  /// The command v2.
  /// </summary>
  [Guid("bcae7b49-2eba-4cf0-824e-5254d24a37a5")]
  public class CutBeamByBeamLibCmd : LibCommandItem<CutBeamByBeamData>
  {
    #region Fields

    /// <summary>
    /// my sub lib item - weld
    /// </summary>
    private static WeldSubLibCmd myWeld;

    #endregion Fields

    #region Constructors

    /// <summary>
    /// Initializes static members of the <see cref="CutBeamByBeamLibCmd"/> class.
    /// </summary>
    static CutBeamByBeamLibCmd()
    {
      // One shared WeldSubLibCmd serves every instance; it adds the web weld properties to each
      // define and is called again from validation, conversion and version update.
      myWeld = new WeldSubLibCmd();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="CutBeamByBeamLibCmd"/> class.
    /// </summary>
    /// <param name="contextProvider">The context provider.</param>
    public CutBeamByBeamLibCmd(IConnectionEditorContextProvider contextProvider)
        : base(contextProvider, null)
    {
    }

    #endregion Constructors

    #region Enums

    /// <summary>
    /// The my id.
    /// </summary>
    public enum myID
    {
      /// <summary>
      /// These numbers are the slot ids stored in LibItemData, so renumbering one makes existing
      /// items read the wrong slot. master, cuttingPlate, cuttingWorkPlane and cuttingObjectType
      /// are per-type selection slots; UpdateToV17 folds them into CuttingEnity.
      /// </summary>
      grMain = 0,
      master = 1,
      slave = 2,
      offset = 3,
      isWeld = 4,
      grWeld = 5,
      typeWeld = 6,
      thickWeld = 7,
      cuttingPlanePos = 8,
      cutOrientation = 9,
      cuttingObjectType = 10,
      cuttingPlate = 11,
      cuttingWorkPlane = 12,
      extendBeam = 13,
      WeldDataMemberFlanges = 14,
      Version = 15,
      Method = 16,
      RemainingPart = 17,
      CuttingEnity = 18
    }
    #endregion Enums

    #region Public Methods

    /// <summary>
    /// Creates my define.
    /// </summary>
    /// <param name="def">The def.</param>
    public override void CreateMyDefine(LibItemDefine def)
    {
      // The default weld material comes from stored wizard settings. Those settings are replaced
      // by the code defaults when nothing is stored or the stored design code differs from the
      // model's. Without an active DataWs, prDflt ends up null and the flange weld gets no
      // material.
      WizardSettings prDflt = SettingsStorage.ReadData<WizardSettings>(null);

      if (myContextProvider != null && myContextProvider.ActualContext.DataWs != null)
      {
        CodeType code = myContextProvider.ActualContext.DataWs.HeaderData.DesignCode;
        if (prDflt == null || code != prDflt.DesignCode)
        {
          prDflt = WizardSettings.Default(code);
        }
      }
      else
      {
        prDflt = null;
      }

      def.AddGroupe((int)myID.grMain, Resources.Cmd_CutBeamByBeam_Name, Resources.Cmd_CutBeamByBeam_TT);
      def.AddObject<SelectOpCmdProp>((int)myID.slave, Properties.Resources.MemberCaption, Properties.Resources.Cmd_Cut_MemberTT, new SelectOpCmdProp());
      def.AddObject<SelectOpCmdProp>((int)myID.master, Properties.Resources.CutCmd_CutBy, Properties.Resources.CutCmd_CutByTT, new SelectOpCmdProp());
      def.AddObject<SelectOpCmdProp>((int)myID.cuttingPlate, Properties.Resources.CutCmd_CutBy, Properties.Resources.CutCmd_CutByTT, new SelectOpCmdProp());
      def.AddObject<SelectOpCmdProp>((int)myID.cuttingWorkPlane, Properties.Resources.CutCmd_CutBy, Properties.Resources.CutCmd_CutByTT, new SelectOpCmdProp());

      def.AddEnum<RequiredPartType>((int)myID.cuttingObjectType, Properties.Resources.Cmd_CuttingObjType, Properties.Resources.Cmd_CuttingObjTypeTT, RequiredPartType.Beam, LibCmdDefines.ConnectionPartBeamPlatePlaneDefine);
      // CuttingEnity starts as a beam selection, and its part type can switch among the entries of
      // the serialized list. Every branch in MyValidate and ToCM depends on this part type.
      def.AddObject<SelectOpCmdWithFilterSwitchProp>((int)myID.CuttingEnity, Properties.Resources.CutCmd_CutBy, Properties.Resources.CutCmd_CutByTT, new SelectOpCmdWithFilterSwitchProp() { PartType = RequiredPartType.Beam }, true, TypeUnit.null_, DataSerializer.WriteBIN(LibCmdDefines.ConnectionPartBeamPlatePlaneLst, typeof(RequiredPartTypeDescritionArray)));
      def.AddEnum<SyneLin.Connections.Data.CutMethod>((int)myID.Method, Properties.Resources.Cmd_CuttingMethod, Properties.Resources.Cmd_CuttingMethodTT, CutMethod.Copping, LibCmdDefines.CutMethod_BB_SUR_MIT_TypeDefine);

      def.AddEnum<DistanceComparison>((int)myID.cuttingPlanePos, Properties.Resources.CutCmd_PositionOfCuttingPln, Properties.Resources.CutCmd_PositionOfCuttingPlnTT, DistanceComparison.Closer, LibCmdDefines.DefDistCloserFartherList);
      def.AddEnum<AddedMemberPartCode>((int)myID.RemainingPart, Properties.Resources.Cmd_PltCut_RemainingPart, Properties.Resources.Cmd_PltCut_RemainingPartTT, AddedMemberPartCode.Plus, LibCmdDefines.AddedMemberPartPlusMininusDefine);
      def.AddEnum<CutOrientation>((int)myID.cutOrientation, Properties.Resources.CutCmd_CutDirection, Properties.Resources.CutCmd_CutDirectionTT, CutOrientation.Ortogonally, LibCmdDefines.DefCutOrientationList);
      def.AddDouble((int)myID.offset, Properties.Resources.OffsetCaption, Properties.Resources.CutCmd_OffsetTT, 0, TypeUnit.Length);
      def.AddBool((int)myID.isWeld, Properties.Resources.IsWeldedCaption, Properties.Resources.IsWeldedCaptionTT, true);

      // Weld
      def.AddGroupe((int)myID.grWeld, Properties.Resources.WeldsGroup, string.Empty);
      // The flange weld defaults to a fillet of size 0; the material is taken from prDflt when it
      // exists.
      def.AddObject((int)myID.WeldDataMemberFlanges, Properties.Resources.FlangesCaption, Properties.Resources.FlangesWeldTT, new WeldDataCmdProp() { WeldType = WeldDataCmdProp.WeldTypeCode.Fillet, Size = 0, Material = prDflt == null ? null : prDflt.DefaultWeldingMaterial.IdMprl });
      // The web weld properties come from myWeld as fillet welds, alongside the flange weld object
      // above.
      myWeld.AddMyDefine(def, WeldDataCmdProp.WeldTypeCode.Fillet, Properties.Resources.WebsCaption, Properties.Resources.WebsWeldTT, true, myContextProvider.ActualContext); //// Webs

      // MyValidate always hides extendBeam and Version; extendBeam is only written and read for
      // work-plane cuts.
      def.AddBool((int)myID.extendBeam, "Extend", "Extend", true);
      def.AddInt((int)myID.Version, "Version", string.Empty, 0);
    }

    /// <summary>
    /// Cleans up.
    /// </summary>
    /// <param name="libData">The data.</param>
    /// <param name="context">The context.</param>
    /// <param name="cleanup">if set to <c>true</c> do cleanup, else do just clear if <see cref="CI.ApplicationSettings.PreDesign.IPDSettings"/> not set setting.</param>
    public override void CleanUpDefaultValues(LibItemData libData, IConnectionEditorContext context, IPDSettings pDSettings, bool cleanup = true)
    {
    }

    public override void InitializeOperation(LibItemData libData, ConnectionCmdData cmdData, IConnectionEditorContext context, IPDSettings pDSettings)
    {
    }

    /// <summary>
    /// Validation
    /// </summary>
    /// <param name="initialize">if set to <c>true</c> [initialize].</param>
    /// <param name="data">The data.</param>
    /// <param name="context">The context.</param>
    /// <returns>Valid.</returns>
    public override bool MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret)
    {
      // This flag is passed by reference into the weld sub-validation; its value is not read again
      // here.
      bool validationError = false;
      // isWeld is hidden in every state; whether a weld exists is carried by the weld type
      // instead, as VersionUpdate shows.
      ret.UnVisibility.Add((int)myID.isWeld, true);

      ret.UnVisibility.Add((int)myID.extendBeam, true);
      ret.UnVisibility.Add((int)myID.Version, true);

      // v2 - nacteni operationId
      SelectOpCmdProp wm = data.ReadObject<SelectOpCmdProp>((int)myID.master);
      SelectOpCmdProp wmradio = data.ReadObject<SelectOpCmdProp>((int)myID.slave);
      SelectOpCmdProp wmPlate = data.ReadObject<SelectOpCmdProp>((int)myID.cuttingPlate);
      SelectOpCmdProp wmWorkPlane = data.ReadObject<SelectOpCmdProp>((int)myID.cuttingWorkPlane);

      // Only beams accepted by CheckBeamOperationId for this operation's id can be picked for the
      // member or the cutting beam.
      int currentOperationId = GetOperationID(data);

      // validace prutu
      List<IConnectedBeam> filtredBeams = context.ConnectionModel.Beams.Values.Where(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId)).ToList();
      // With no eligible beams the item is reported valid at once, without filters or ResData
      // being set.
      if (!filtredBeams.Any())
      {
        return true;
      }

      // ActualId 0 means no member is selected, so the first eligible beam becomes the default
      // member.
      if (wmradio.ActualId == 0)
      {
        wmradio.ActualId = filtredBeams.First().OperationId;
      }

      SelectOpCmdWithFilterSwitchProp cuttingEntity = data.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.CuttingEnity);

      // invisibility filters
      FilterSelectOpCmdProp filterOperationIdbeams = FilterSelectOpCmdProp.Default;
      // filterOperationIdbeams collects beams other than the current member, and only when cutting
      // by beam, so a member cannot be offered as its own cutter. filterOperationIdAll lists every
      // eligible beam and filters the member selection.
      FilterSelectOpCmdProp filterOperationIdAll = FilterSelectOpCmdProp.Default;
      foreach (IConnectedBeam cebm in filtredBeams)
      {
        if (cuttingEntity.PartType == RequiredPartType.Beam && cebm.OperationId != wmradio.ActualId)
        {
          filterOperationIdbeams.List.Add(new FilterSelectOpCmdProp.Rec { Id = cebm.OperationId, Name = cebm.Name, EntityType = DataContract.EntityType.ConnectedBeam });
        }

        filterOperationIdAll.List.Add(new FilterSelectOpCmdProp.Rec { Id = cebm.OperationId, Name = cebm.Name, EntityType = DataContract.EntityType.ConnectedBeam });
      }

      ret.SetFiltering((int)myID.slave, filterOperationIdAll);

      // cut by beam and plate
      bool visibilityRemainingPart = true;
      // When bit 30 of the member id is clear, RemainingPart is hidden and visibilityRemainingPart
      // becomes false; that later lets the weld entries be updated.
      if ((wmradio.ActualId & (1 << 30)) == 0)
      {
        visibilityRemainingPart = false;
        ret.UnVisibility.Add((int)myID.RemainingPart, true);
      }

      if (cuttingEntity.PartType == RequiredPartType.Beam)
      {
        // set filter and default value of cutting operation id
        if (cuttingEntity.ActualId == 0 || wmradio.ActualId == cuttingEntity.ActualId || filtredBeams.All(bm => bm.OperationId != cuttingEntity.ActualId))
        {
          foreach (IConnectedBeam cebm in filtredBeams)
          {
            if (cebm.OperationId != wmradio.ActualId)
            {
              cuttingEntity.ActualId = cebm.OperationId;
              break;
            }
          }
        }

        ret.SetFiltering((int)myID.CuttingEnity, filterOperationIdbeams);
        // The possibly changed cutting selection is written back so the default persists in the
        // item.
        data.WriteObject((int)myID.CuttingEnity, cuttingEntity);
      }
      else if (cuttingEntity.PartType == RequiredPartType.Plate)
      {
        // For a plate cutter the plate filter is set through LibCmdTools, a stored CloserUseAll
        // position is lowered to Closer, and the position property is hidden.
        int plateOpId = GetOperationID(data);
        LibCmdTools.SetFilterForPlate(data, context, plateOpId, ret, cuttingEntity, (int)myID.CuttingEnity);

        if (data.ReadEnum<DistanceComparison>((int)myID.cuttingPlanePos) == DistanceComparison.CloserUseAll)
        {
          data.WriteEnum((int)myID.cuttingPlanePos, DistanceComparison.Closer);
        }

        ret.UnVisibility.Add((int)myID.cuttingPlanePos, true);
      }
      else
      {
        // For a work-plane cutter both the cutting-plane position and the cut method are hidden.
        int workPlaneOpId = GetOperationID(data);
        LibCmdTools.SetFilterForWorkPlane(data, context, workPlaneOpId, ret, cuttingEntity, (int)myID.CuttingEnity);
        ret.UnVisibility.Add((int)myID.cuttingPlanePos, true);
        ret.UnVisibility[(int)myID.Method] = true;
      }

      // The member selection is written back because it may have been defaulted above.
      data.WriteObject((int)myID.slave, wmradio);

      // typ objektu na strihavem elementu
      ret.UnVisibility.Add((int)myID.cuttingObjectType, true);
      ret.UnVisibility.Add((int)myID.master, true);

      // cutting plate filtr - inva
      ret.UnVisibility.Add((int)myID.cuttingPlate, true);
      ret.UnVisibility.Add((int)myID.cuttingWorkPlane, true);

      // The order matters here. Miter hides position and orientation, but the later work-plane
      // check sets orientation back to false, so a Miter cut by a work plane has its orientation
      // entry set to false again.
      SyneLin.Connections.Data.CutMethod method = data.ReadEnum<CutMethod>((int)myID.Method);
      if (method == CutMethod.Miter)
      {
        ret.UnVisibility[(int)myID.cuttingPlanePos] = true;
        ret.UnVisibility[(int)myID.cutOrientation] = true;
      }

      if (method == CutMethod.Bevel)
      {
        // Bevel forces the web weld to a bevel type. The flange weld is changed to bevel only when
        // its type is not NotSpecified, so a "no weld" flange stays that way.
        myWeld.SetWeldType(data, WeldDataCmdProp.WeldTypeCode.Bevel);
        var wtm = data.ReadObject<WeldDataCmdProp>((int)myID.WeldDataMemberFlanges);
        if (wtm.WeldType != WeldDataCmdProp.WeldTypeCode.NotSpecified)
        {
          wtm.WeldType = WeldDataCmdProp.WeldTypeCode.Bevel;
          data.WriteObject((int)myID.WeldDataMemberFlanges, wtm);
        }
      }
      else if (cuttingEntity.PartType == RequiredPartType.WorkPlane || method == CutMethod.Copping)
      {
        ret.UnVisibility[(int)myID.cutOrientation] = false;
      }

      // A non-null message from the weld sub-validation fails validation, with ResData left unset.
      string validate = myWeld.MyValidate(initialize, data, context, ret, ref validationError);
      if (validate != null)
      {
        ret.Message = validate;
        return false;
      }

      DistanceComparison distance = data.ReadEnum<DistanceComparison>((int)myID.cuttingPlanePos);
      CutOrientation cutOrientation = data.ReadEnum<CutOrientation>((int)myID.cutOrientation);

      // wm1_base_flange becomes false for a Copping cut with a CloserUseAll position or
      // ByBeamSection orientation, and for any work-plane cut. It is only read in the non-bevel
      // branch below.
      bool wm1_base_flange = true;
      if (distance == DistanceComparison.CloserUseAll || cutOrientation == CutOrientation.ByBeamSection)
      {
        if (method == CutMethod.Copping)
        {
          wm1_base_flange = false;
        }
      }

      if (cuttingEntity.PartType == RequiredPartType.WorkPlane)
      {
        wm1_base_flange = false;
      }

      // For a bevel cut by a beam or plate, a ByBeamSection orientation is replaced by
      // Ortogonally. The visibility entries of orientation, position, the web weld and the weld
      // group are then written with true.
      if (method == CutMethod.Bevel && cuttingEntity.PartType != RequiredPartType.WorkPlane)
      {
        if (cutOrientation == CutOrientation.ByBeamSection)
        {
          data.WriteEnum((int)myID.cutOrientation, CutOrientation.Ortogonally);
        }

        WriteVisibility(ret.UnVisibility, (int)myID.cutOrientation, true);
        WriteVisibility(ret.UnVisibility, (int)myID.cuttingPlanePos, true);
        myWeld.SetVisibility(true, data, ret.UnVisibility);
        WriteVisibility(ret.UnVisibility, (int)myID.grWeld, true);
      }
      else
      {
        // Outside that bevel case, weld visibility is written only when RemainingPart is hidden
        // and wm1_base_flange is false. For example, a Copping cut with ByBeamSection orientation
        // and a member id without bit 30 reaches this branch.
        if (!visibilityRemainingPart)
        {
          if (!wm1_base_flange)
          {
            myWeld.SetVisibility(true, data, ret.UnVisibility);
            WriteVisibility(ret.UnVisibility, (int)myID.WeldDataMemberFlanges, true);
            WriteVisibility(ret.UnVisibility, (int)myID.grWeld, true);
          }
        }
      }

      // ResData hands back the item with all defaults and corrections applied above.
      ret.ResData = data;
      return true;
    }

    /// <summary>
    /// Versions up pdate.
    /// </summary>
    /// <param name="libData">The lib item data.</param>
    /// <param name="globalVersion">The current Idea.ConnectionChecks version.</param>
    public override void VersionUpdate(LibItemData libData, int globalVersion)
    {
      // myWeld migrates its own web weld slots first, before this command's slots are touched.
      myWeld.VersionUpdate(libData, globalVersion);

      // Items older than version 3 get the flange weld type and size copied from slot 105; the
      // material is not copied. If isWeld was false, both welds become NotSpecified and isWeld is
      // reset to true, so "no weld" is afterwards expressed only by the weld type.
      if (globalVersion < 3)
      {
        WeldDataCmdProp tmpWeldData = libData.ReadObject<WeldDataCmdProp>(105);
        WeldDataCmdProp wdm = libData.ReadObject<WeldDataCmdProp>((int)myID.WeldDataMemberFlanges);
        if (wdm == null)
        {
          wdm = new WeldDataCmdProp();
        }

        wdm.WeldType = tmpWeldData.WeldType;
        wdm.Size = tmpWeldData.Size;
        libData.WriteObject((int)myID.WeldDataMemberFlanges, wdm);
        if (libData.ReadBool((int)myID.isWeld) == false)
        {
          wdm.WeldType = WeldDataCmdProp.WeldTypeCode.NotSpecified;
          tmpWeldData.WeldType = WeldDataCmdProp.WeldTypeCode.NotSpecified;
          libData.WriteObject((int)myID.WeldDataMemberFlanges, wdm);
          libData.WriteObject(105, tmpWeldData);
          libData.WriteBool((int)myID.isWeld, true);
        }
      }

      // Only versions 3 to 16 pass through UpdateToV17; items below 3 skip it in this method.
      if (globalVersion < 17 && globalVersion > 2)
      {
        UpdateToV17(libData);
      }
    }
    #endregion Public Methods

    #region Methods

    public override void FromCM(LibItemData libData, CutBeamByBeamData cmdData, IConnectionEditorContext context)
    {
      // offset
      libData.WriteDouble((int)myID.offset, cmdData.Offset);

      // is weld
      libData.WriteBool((int)myID.isWeld, cmdData.IsWeld);

      // Cutting plane
      libData.WriteEnum((int)myID.cuttingPlanePos, cmdData.PlaneOnCuttingObject);

      // Cutting orientation
      libData.WriteEnum((int)myID.cutOrientation, cmdData.Orientation);

      // A KeptPartCode of 1 maps to Plus and any other value maps to Minus. ToCM maps Minus back
      // to 0, so an input code of 2 returns as 0.
      AddedMemberPartCode remainingPart = cmdData.KeptPartCode != 1 ? AddedMemberPartCode.Minus : AddedMemberPartCode.Plus;
      libData.WriteEnum((int)myID.RemainingPart, remainingPart);

      // A work-plane path is parsed into an operation id and a geometry id, which are combined
      // into one int identifier. If parsing fails, no cutting-object slot is written and any
      // earlier selection remains.
      if (ConnectionTemplatesTools.IsWorkPlaneByOperationArg(cmdData.CuttingObjectPath))
      {
        uint planeOpId = 0u, planeGeomId = 0u;
        if (ConnectionTemplatesTools.ParseWorkPlaneOperationId(cmdData.CuttingObjectPath, ref planeOpId, ref planeGeomId))
        {
          libData.WriteBool((int)myID.extendBeam, cmdData.ExtendToPlane);
          int planeIdentifier = (Int32)ConnectionModelTools.GetIdentifier(planeOpId, planeGeomId);

          libData.WriteObject((int)myID.cuttingWorkPlane, new SelectOpCmdProp() { ActualId = planeIdentifier });
          libData.WriteEnum((int)myID.cuttingObjectType, RequiredPartType.WorkPlane);
          libData.WriteObject((int)myID.CuttingEnity, new SelectOpCmdWithFilterSwitchProp() { PartType = RequiredPartType.WorkPlane, ActualId = planeIdentifier });
        }
      }
      else
      {
        // For a beam or plate, the per-type slots and the combined CuttingEnity selection are both
        // filled from the path.
        LibCmdTools.WriteBeamOrPlateOperationId(libData, context, cmdData.CuttingObjectPath, (int)myID.master, (int)myID.cuttingPlate, (int)myID.cuttingObjectType);
        LibCmdTools.WriteBeamOrPlateSelection(libData, context, cmdData.CuttingObjectPath, (int)myID.CuttingEnity, new SelectOpCmdWithFilterSwitchProp());
      }

      libData.WriteObject((int)myID.slave, new SelectOpCmdProp() { ActualId = ParseBeamPath(cmdData.ModifiedObjectPath, context) });

      // A ByBeamSection orientation or a CloserUseAll position forces isWeld to false, overriding
      // the value written earlier, and no weld data is stored. This mirrors ToCM, which drops
      // welds in the same case.
      if (cmdData.Orientation == CutOrientation.ByBeamSection || cmdData.PlaneOnCuttingObject == DistanceComparison.CloserUseAll)
      {
        libData.WriteBool((int)myID.isWeld, false);
      }
      else if (cmdData.IsWeld)
      {
        if (cmdData.Weld != null)
        {
          myWeld.FromCM(libData, cmdData.Weld, context);
        }

        if (cmdData.FlangesWeld != null)
        {
          // Without a context, ParseMaterial receives a null DataWs.
          ConnectionDataContract e = null;
          if (context != null)
          {
            e = context.DataWs;
          }

          MaterialMprlData weldMat = ParseMaterial(cmdData.FlangesWeld.WeldMaterialName, e);

          // The contract weld type is converted to the property weld type by its numeric value.
          WeldDataCmdProp p = new WeldDataCmdProp() { WeldType = (WeldDataCmdProp.WeldTypeCode)cmdData.FlangesWeld.WeldType, Size = cmdData.FlangesWeld.Size, Material = weldMat };
          libData.WriteObject<WeldDataCmdProp>((int)myID.WeldDataMemberFlanges, p);
        }
      }
      else
      {
        libData.WriteBool((int)myID.isWeld, false);
      }

      // The cut method is written last, after every other slot has been set.
      libData.WriteEnum<SyneLin.Connections.Data.CutMethod>((int)myID.Method, cmdData.Method);
    }

    public override void ToCM(CutBeamByBeamData cmdData, LibItemData libData, IConnectionEditorContext context)
    {
      // member
      cmdData.ModifiedObjectPath = LibCmdTools.GetBeamPath(libData.ReadObject<SelectOpCmdProp>((int)myID.slave).ActualId, context);

      // cut by = cutting object
      SelectOpCmdWithFilterSwitchProp cuttingEntity = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.CuttingEnity);
      // Only a work-plane cutter sets ExtendToPlane; for beams and plates that field is left
      // untouched.
      if (cuttingEntity.PartType == RequiredPartType.WorkPlane)
      {
        cmdData.CuttingObjectPath = LibCmdTools.GetWorkPlanePath(cuttingEntity.ActualId, context);
        cmdData.ExtendToPlane = libData.ReadBool((int)myID.extendBeam);
      }
      else
      {
        cmdData.CuttingObjectPath = LibCmdTools.GetObjectPath(context, cuttingEntity.ActualId, cuttingEntity.ActualId, cuttingEntity.PartType);
      }

      // kept part code
      AddedMemberPartCode remainingPart = libData.ReadEnum<AddedMemberPartCode>((int)myID.RemainingPart);
      // Any RemainingPart other than Minus becomes KeptPartCode 1.
      cmdData.KeptPartCode = remainingPart == AddedMemberPartCode.Minus ? 0 : 1;

      cmdData.Offset = libData.ReadDouble((int)myID.offset);
      cmdData.IsWeld = libData.ReadBool((int)myID.isWeld);
      cmdData.PlaneOnCuttingObject = libData.ReadEnum<DistanceComparison>((int)myID.cuttingPlanePos);
      cmdData.Orientation = libData.ReadEnum<CutOrientation>((int)myID.cutOrientation);
      cmdData.Method = libData.ReadEnum<SyneLin.Connections.Data.CutMethod>((int)myID.Method);

      // Weld data is exported for every Miter or Bevel cut. Otherwise it is exported only when the
      // orientation is not ByBeamSection, the position is not CloserUseAll and the cutter is not a
      // work plane. In every other case IsWeld is cleared and both weld objects are nulled. The
      // export branch dereferences cmdData.Weld and FlangesWeld, so both must already exist.
      if (cmdData.Method == CutMethod.Miter || cmdData.Method == CutMethod.Bevel || (cmdData.Orientation != CutOrientation.ByBeamSection && cmdData.PlaneOnCuttingObject != DistanceComparison.CloserUseAll && cuttingEntity.PartType != RequiredPartType.WorkPlane))
      {
        myWeld.ToCM(cmdData.Weld, libData, context);

        WeldDataCmdProp flangeWeldData = libData.ReadObject<WeldDataCmdProp>((int)myID.WeldDataMemberFlanges);
        cmdData.FlangesWeld.WeldType = (WeldTypeCode)flangeWeldData.WeldType;
        cmdData.FlangesWeld.Size = flangeWeldData.Size;
        // The material name is resolved against the model's design code, so this line needs
        // context.DataWs to be non-null.
        cmdData.FlangesWeld.WeldMaterialName = GetWeldMaterialName(flangeWeldData, context.DataWs.HeaderData.DesignCode);
      }
      else
      {
        cmdData.IsWeld = false;
        cmdData.Weld = null;
        cmdData.FlangesWeld = null;
      }
    }

    public override List<LibCommand.PropertyMapItem> GetPropertyMap()
    {
      // The flange weld slot and slot 105 are added to the base map, both typed as
      // WeldDataCmdProp, under the CutBeamByBeam and Weld part types.
      List<LibCommand.PropertyMapItem> propertyMap = base.GetPropertyMap();
      propertyMap.Add(new LibCommand.PropertyMapItem() { PropertyID = (int)myID.WeldDataMemberFlanges, PartType = ConnectionPartType.CutBeamByBeam, PropertyType = typeof(WeldDataCmdProp) });
      propertyMap.Add(new LibCommand.PropertyMapItem() { PropertyID = 105, PartType = ConnectionPartType.Weld, PropertyType = typeof(WeldDataCmdProp) });
      return propertyMap;
    }

    /// <summary>
    /// Builds CuttingEnity from the per-type slot matching cuttingObjectType: cuttingWorkPlane for
    /// WorkPlane, cuttingPlate for Plate, and master for any other type. Any CuttingEnity already
    /// stored is overwritten.
    /// </summary>
    public static void UpdateToV17(LibItemData libData)
    {
      SelectOpCmdProp selectOpCmdPropPlane = libData.ReadObject<SelectOpCmdProp>((int)myID.cuttingWorkPlane);
      SelectOpCmdProp selectOpCmdPropBeam = libData.ReadObject<SelectOpCmdProp>((int)myID.master);
      SelectOpCmdProp selectOpCmdPropPlate = libData.ReadObject<SelectOpCmdProp>((int)myID.cuttingPlate);
      RequiredPartType ReqType = libData.ReadEnum<RequiredPartType>((int)myID.cuttingObjectType);

      int actualId = selectOpCmdPropBeam.ActualId;
      if (ReqType == RequiredPartType.WorkPlane)
      {
        actualId = selectOpCmdPropPlane.ActualId;
      }
      else if (ReqType == RequiredPartType.Plate)
      {
        actualId = selectOpCmdPropPlate.ActualId;
      }

      SelectOpCmdWithFilterSwitchProp newSelectOp = new SelectOpCmdWithFilterSwitchProp() { PartType = ReqType, ActualId = actualId };
      libData.WriteObject((int)myID.CuttingEnity, newSelectOp);
    }

    #endregion Methods
  }
}
