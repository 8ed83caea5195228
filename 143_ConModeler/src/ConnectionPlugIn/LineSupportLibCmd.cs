/*
 * Defines a library command that edits a line support placed on one plate of a connected beam.
 * CreateMyDefine declares the editable properties, keyed by the myID values. InitializeOperation
 * picks a default beam and plate and stores them as one composite ID. MyValidate sets up the plate
 * selection filter and flags fields that do not apply. ToCM decodes the selection and copies the
 * stored values into LineSupportData. Both InitializeOperation and MyValidate exclude beams of
 * type CLEAT or SOLID, while FromCM and CleanUpDefaultValues have empty bodies.
 */
using CI.ApplicationSettings.PreDesign;
using GALVENO.StructModel.Structure;
using SyneLin.Common;
using SyneLin.Connections;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.WsLib;
using System.Linq;
using System.Runtime.InteropServices;



namespace ConModeler.ConnectionPlugIn
{
    [Guid("87fecb47-20ec-4b2f-a8bd-f082fe932f9c")]
    public class LineSupportLibCmd : LibCommandItem<LineSupportData>
    {
        /// <summary>
        /// Every ReadX/WriteX call and every ret.UnVisibility index uses these integer values as
        /// keys; MainGroup is 0 and the rest follow in declaration order.
        /// </summary>
        public enum myID
        {
            MainGroup = 0,
            SupportedPlate,
            FullMemberLength,
            SupportXposition,
            SupportLength,
            LineSupportType,
            DiscreteSpacing,
            TorsionalRestraint,
            TorsionalRestraintStiffness,
            LateralRestraint,
            LateralRestraintStiffness,
        }

        public LineSupportLibCmd(IConnectionEditorContextProvider contextProvider) : base(contextProvider)
        {
            // The ??= creates a UnitsProvider only when myUnitsProvider is still null after the
            // base constructor has run.
            myUnitsProvider ??= new UnitsProvider();
        }

        public override void CreateMyDefine(LibItemDefine def)
        {
            def.AddGroupe((int)myID.MainGroup, Properties.Resources.Cmd_LineSupport_Name, Properties.Resources.Cmd_LineSupport_TT);
            // The selected value is a SelectOpCmdWithFilterSwitchProp whose ActualId holds a
            // composite beam-and-plate ID, which InitializeOperation writes and ToCM decodes.
            def.AddObject((int)myID.SupportedPlate,
                Properties.Resources.Cmd_PltCut_CuttingPlate, Properties.Resources.PartType_PlateOfBeam,
                new SelectOpCmdWithFilterSwitchProp() { PartType = RequiredPartType.Beam },
                true, TypeUnit.Number, DataSerializer.WriteBIN(LibCmdDefines.BeamPlateLst, typeof(RequiredPartTypeDescritionArray)));
            def.AddBool((int)myID.FullMemberLength, Properties.Resources.FullPlateLength, Properties.Resources.FullMemberLength_TT, true);
            def.AddDouble((int)myID.SupportXposition, Properties.Resources.SupportXposition, Properties.Resources.SupportXposition_TT, 0, TypeUnit.Distance);
            def.AddDouble((int)myID.SupportLength, Properties.Resources.SupportLength, Properties.Resources.SupportLength_TT, 0.6, TypeUnit.Distance);
            def.AddEnum((int)myID.LineSupportType, Properties.Resources.Cmd_CuttingObjType, Properties.Resources.LineSupportType_TT, SupportType.PLATERAL_SUPPORT, LibCmdDefines.LineSupportTypeDefine);
            def.AddDouble((int)myID.DiscreteSpacing, Properties.Resources.DiscreteSpacing, Properties.Resources.DiscreteSpacing_TT, 0.15, TypeUnit.Distance);
            def.AddEnum((int)myID.TorsionalRestraint, Properties.Resources.TorsionalRestraint, Properties.Resources.TorsionalRestraint_TT, SupportTypeInDirrection.FIX, LibCmdDefines.LineSupporRestraintTypeDefine);
            // Both stiffness values default to 0.0, and MyValidate hides them unless their
            // restraint is FLEXIBLE, which it is not by default (FIX).
            def.AddDouble((int)myID.TorsionalRestraintStiffness, Properties.Resources.TorsionalRestraintStiffness, Properties.Resources.TorsionalRestraintStiffness_TT, 0.0, TypeUnit.BendingMoment);
            def.AddEnum((int)myID.LateralRestraint, Properties.Resources.LateralRestraint, Properties.Resources.LateralRestraint_TT, SupportTypeInDirrection.FIX, LibCmdDefines.LineSupporRestraintTypeDefine);
            def.AddDouble((int)myID.LateralRestraintStiffness, Properties.Resources.LateralRestraintStiffness, Properties.Resources.LateralRestraintStiffness_TT, 0.0, TypeUnit.Stiffness);
        }

        public override void CleanUpDefaultValues(LibItemData libData, IConnectionEditorContext context, IPDSettings pDSettings, bool cleanup = true)
        {

        }

        public override void InitializeOperation(LibItemData libData, ConnectionCmdData cmdData, IConnectionEditorContext context, IPDSettings pDSettings)
        {
            int operationId = GetOperationID(libData);

            // get connected beams with type Cleat or Solid, support can't be placed on that beams
            var weldedBeamsWithoutInitPlates = context.ConnectionModel.Beams.Values.Where(b => b.BeamType == BeamType.CLEAT || b.BeamType == BeamType.SOLID);
            // If every beam is CLEAT or SOLID, the method returns without writing anything, so
            // SupportedPlate keeps whatever value it already held.
            var beams = context.ConnectionModel.Beams.Values.Except(weldedBeamsWithoutInitPlates);
            if (!beams.Any())
            {
                return;
            }

            var plateProp = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.SupportedPlate);

            // get the first not continues beam or the first beam
            var beam = beams.FirstOrDefault(b => !b.IsContinuous()) ?? beams.First();
            // get plate from all plates of beam (if is there cutting plate take it) or take firs plate
            var plate = beam.Plates.Values.FirstOrDefault(p => p.PartType == ConnectionPartType.CuttingPlate) ?? beam.Plates.Values.First();
            // The plate is identified by its position in Plates.Values, so a cutting plate stored
            // third gives index 2, combined with the beam's OperationId.
            int actualId = LibCmdTools.CreateCompositeID_BeamAndPlateOfBeam(beam.OperationId, beam.Plates.Values.ToList().IndexOf(plate));
            // A new prop object is written, so any earlier ActualId for SupportedPlate is replaced
            // rather than merged.
            libData.WriteObject((int)myID.SupportedPlate, new SelectOpCmdWithFilterSwitchProp() { PartType = RequiredPartType.Beam, ActualId = actualId });
        }

        public override bool MyValidate(bool initialize, LibItemData libData, IConnectionEditorContext context, ValidateResult ret)
        {
            int operationId = GetOperationID(libData);

            // get connected beams with type Cleat or Solid, support can't be placed on that beams
            var weldedBeamsWithoutInitPlates = context.ConnectionModel.Beams.Values.Where(b => b.BeamType == BeamType.CLEAT || b.BeamType == BeamType.SOLID);
            // Unlike InitializeOperation, an empty list here throws ConnectionCmdException instead
            // of returning quietly.
            var beams = context.ConnectionModel.Beams.Values.Except(weldedBeamsWithoutInitPlates).ToList();
            if (!beams.Any())
            {
                throw new ConnectionCmdException(Properties.Resources.CmdErr_InvalidProperties);
            }

            var plateProp = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.SupportedPlate);
            // The excluded CLEAT and SOLID beams are passed by OperationId into the filter setup
            // for the SupportedPlate selection.
            var propertySelOps = weldedBeamsWithoutInitPlates.Select(m => new SelectOpCmdProp() { ActualId = m.OperationId }).ToList();

            LibCmdTools.SetFilterForBeamAndPlateOfBeam(libData, context, operationId, ret, plateProp, (int)myID.SupportedPlate, false, true, false, true, propertySelOps);

            bool fullPlateLength = libData.ReadBool((int)myID.FullMemberLength);

            // SupportXposition and SupportLength are flagged only when FullMemberLength is true;
            // when it is false, their UnVisibility entries are left unchanged.
            if (fullPlateLength)
            {
                LibCmdTools.SetVisibilityFor((int)myID.SupportXposition, true, ret.UnVisibility);
                LibCmdTools.SetVisibilityFor((int)myID.SupportLength, true, ret.UnVisibility);
            }

            #region torsional
            SupportTypeInDirrection torsionalRestraintType = libData.ReadEnum<SupportTypeInDirrection>((int)myID.TorsionalRestraint);
            // A stiffness value is meaningful only for a flexible restraint, so any other type,
            // such as the default FIX, sets this entry to true.
            ret.UnVisibility[(int)myID.TorsionalRestraintStiffness] = torsionalRestraintType != SupportTypeInDirrection.FLEXIBLE;
            #endregion torsional

            #region line supports
            SupportTypeInDirrection latteralRestraint = libData.ReadEnum<SupportTypeInDirrection>((int)myID.LateralRestraint);
            ret.UnVisibility[(int)myID.LateralRestraintStiffness] = latteralRestraint != SupportTypeInDirrection.FLEXIBLE;

            SupportType type = libData.ReadEnum<SupportType>((int)myID.LineSupportType);
            // Spacing applies only to DISCRETE supports, so the default PLATERAL_SUPPORT flags
            // DiscreteSpacing here.
            ret.UnVisibility[(int)myID.DiscreteSpacing] = type != SupportType.DISCRETE;
            #endregion line supports

            double torsionalStiffness = libData.ReadDouble((int)myID.TorsionalRestraintStiffness);
            double lateralStiffness = libData.ReadDouble((int)myID.LateralRestraintStiffness);
            double xPosition = libData.ReadDouble((int)myID.SupportXposition);
            double length = libData.ReadDouble((int)myID.SupportLength);


            // Once at least one eligible beam exists, validation always returns true and reports
            // its results only through ret.
            ret.ResData = libData;
            return true;
        }

        public override void FromCM(LibItemData libData, LineSupportData cmdData, IConnectionEditorContext context)
        {
        }

        public override void ToCM(LineSupportData cmdData, LibItemData libData, IConnectionEditorContext context)
        {
            // The composite ID built in InitializeOperation is split back into the beam's
            // operation ID and the plate index.
            LibCmdTools.ExtractBeamAndPlateOfBeamID(libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.SupportedPlate).ActualId,
                out int operationId,
                out int pltInxId);

            IConnectedBeam beam = context.ConnectionModel.BeamByOperationId(operationId);
            // When the beam is missing or the index is negative, the method returns with no field
            // of cmdData written.
            if (beam == null || pltInxId < 0)
            {
                return;
            }

            // The index must be below the plate count; for example, a beam with 2 plates and index
            // 2 returns here.
            if (LibCmdTools.GetPlatesOfBeam(beam).Count <= pltInxId)
            {
                return;
            }
            cmdData.SupportedPlate = LibCmdTools.GetPlateOfBeamByInxPath(operationId, pltInxId, context);

            // Values are copied as stored, so SupportXposition and SupportLength are still passed
            // on when FullMemberLength is true.
            cmdData.FullMemberLength = libData.ReadBool((int)myID.FullMemberLength);
            cmdData.SupportXposition = libData.ReadDouble((int)myID.SupportXposition);
            cmdData.SupportLength = libData.ReadDouble((int)myID.SupportLength);
            cmdData.LineSupportType = libData.ReadEnum<SupportType>((int)myID.LineSupportType);
            cmdData.DiscreteSpacing = libData.ReadDouble((int)myID.DiscreteSpacing);

            SupportTypeInDirrection torsionalRestraint = libData.ReadEnum<SupportTypeInDirrection>((int)myID.TorsionalRestraint);
            double torsionalRestraintStiffness = libData.ReadDouble((int)myID.TorsionalRestraintStiffness);

            SupportTypeInDirrection  lateralRestraint = libData.ReadEnum<SupportTypeInDirrection>((int)myID.LateralRestraint);
            double lateralRestraintStiffness = libData.ReadDouble((int)myID.LateralRestraintStiffness);

            // The torsional restraint is set only in the RX fields and the lateral restraint only
            // in the Y fields, so every other direction keeps the PointSupportNode defaults. The
            // stiffness is copied even when the restraint is not FLEXIBLE.
            PointSupportNode torsional = new() { SupportTypeRX = torsionalRestraint, FlexibleStiffnessRX = torsionalRestraintStiffness };
            PointSupportNode lateral = new() { SupportTypeY = lateralRestraint, FlexibleStiffnessY = lateralRestraintStiffness };

            cmdData.TorsionalRestraint = torsional;
            cmdData.LateralRestraint = lateral;
        }
    }
}
