/*
 * Edits one beam segment of a connection through a generic property sheet and converts between
 * that sheet and the segment command data. CreateMyDefine declares every property under an integer
 * id from myID, in groups. MyValidate runs against the current values: it shows or hides
 * properties, rejects out-of-range angles and lengths, and may return corrected data in
 * ret.ResData. FromCM loads a CreateSegmentCommandData into the sheet, and ToCM writes the sheet
 * back. The two are built as mirror images, so a change to one mapping needs the matching change
 * in the other.
 */
using ConnectionCommands.Tools;
using CI.ApplicationSettings.PreDesign;
using SyneLin;
using SyneLin.Common;
using SyneLin.Connections;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Commands.CommandsMeta;
using SyneLin.Connections.Model;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.WsBase;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using GALVENO;
using CI.GiCL2D;
using System;
using System.Linq;
using SyneLin.Connections.Data;

namespace ConModeler.ConnectionPlugIn
{
    [System.Runtime.InteropServices.Guid("0efb645e-ff7c-4da6-bfa1-b7fc2e568c09")]
    public class SegmentLibCmd : LibCommandItem<CreateSegmentCommandData>
    {
        public SegmentLibCmd(IConnectionEditorContextProvider contextProvider)
            : base(contextProvider)
        {
        }

        /// <summary>
        /// Begin/End/Both choice with fixed captions, kept in DefSupportList.
        /// </summary>
        public enum SupportCode { None, Begin, End, Both };

        /// <summary>
        /// Option lists pair each enum value with its caption and are handed to AddEnum in
        /// CreateMyDefine; only the listed values can be picked in the sheet.
        /// </summary>
        protected static EnumRec<SupportCode>[] DefSupportList = new EnumRec<SupportCode>[] {
                new EnumRec<SupportCode>(SupportCode.None, "None"),
                new EnumRec<SupportCode>(SupportCode.Begin, "Begin"),
                new EnumRec<SupportCode >(SupportCode.End, "End"),
                new EnumRec<SupportCode >(SupportCode.Both, "Both")
            };

        /// <summary>
        /// Show in ModelTree as "Connected by"
        /// </summary>
        protected static EnumRec<SegInsertPointType>[] DefConnectedByList = new EnumRec<SegInsertPointType>[] {
                new EnumRec<SegInsertPointType>(SegInsertPointType.Start, Properties.Resources.BeginCaption),
                new EnumRec<SegInsertPointType >(SegInsertPointType.End, Properties.Resources.End)
            };

        /// <summary>
        /// Offers only Rotations and Vector, so AxisLcs cannot be picked from this list, although
        /// MyValidate and ToCM still handle AxisLcs when the stored data already holds it.
        /// </summary>
        public static EnumRec<PlacementDefinitionType>[] PlacementTypeDef = new EnumRec<PlacementDefinitionType>[] {
                new EnumRec<PlacementDefinitionType>(PlacementDefinitionType.Rotations,Properties.Resources.Cmd_Beam_Rotations),
                new EnumRec<PlacementDefinitionType>(PlacementDefinitionType.Vector,Properties.Resources.Cmd_Beam_Vector)
            };

        public static EnumRec<PlacementDefinitionType>[] PlacementTypeDefAddedMember = new EnumRec<PlacementDefinitionType>[] {
                new EnumRec<PlacementDefinitionType>(PlacementDefinitionType.Rotations, Properties.Resources.Cmd_Beam_Rotations),
                new EnumRec<PlacementDefinitionType>(PlacementDefinitionType.AxisLcs, Properties.Resources.Cmd_Beam_Lcs)
            };

        protected static EnumRec<ForcesIn>[] DefForcesIn = new EnumRec<ForcesIn>[] {
                new EnumRec<ForcesIn>(ForcesIn.Node, Properties.Resources.Node),
                new EnumRec<ForcesIn>(ForcesIn.Bolts, Properties.Resources.Bolts),
                new EnumRec<ForcesIn>(ForcesIn.Position, Properties.Resources.Position),
            };

        /// <summary>
        /// Offers only Center and Start, which is why FromCM folds an End insert point into Start
        /// before writing it.
        /// </summary>
        protected static EnumRec<SegInsertPointType>[] DefInsPointList = new EnumRec<SegInsertPointType>[] {
                new EnumRec<SegInsertPointType>(SegInsertPointType.Center, Properties.Resources.ContBeamSegmentCaption),
                new EnumRec<SegInsertPointType>(SegInsertPointType.Start, Properties.Resources.EndedBeamSegmentCaption),
            };

        /// <summary>
        /// LoadedInX is absent, and MyValidate replaces it with LoadedInXYZ_NoBending when it shows
        /// up in the data.
        /// </summary>
        protected static EnumRec<BeamSegmentModelType>[] BeamSegmentModelList = new EnumRec<BeamSegmentModelType>[] {
                new EnumRec<BeamSegmentModelType>( BeamSegmentModelType.LoadedInXYZ , Properties.Resources.Member_LoadedInXYZ),
                new EnumRec<BeamSegmentModelType>( BeamSegmentModelType.LoadedInXZ, Properties.Resources.Member_LoadedInXZ),
                new EnumRec<BeamSegmentModelType>( BeamSegmentModelType.LoadedInXY, Properties.Resources.Member_LoadedInXY),
                new EnumRec<BeamSegmentModelType>( BeamSegmentModelType.LoadedInXYZ_NoBending, Properties.Resources.Member_LoadedInXYZ_NoBend)
            };

        private static readonly EnumRec<AlignmentType>[] MemberAlignmentList = new EnumRec<AlignmentType>[]
        {
            new EnumRec<AlignmentType>(AlignmentType.NonAligned, Properties.Resources.InNode),
            new EnumRec<AlignmentType>(AlignmentType.AlignedToPlate, Properties.Resources.ToMemberPlate),
        };

        /// <summary>
        /// The integer values are the property ids used by def, libData and ret.UnVisibility alike.
        /// The implicit members count up from 0 (PlacementType is 21), ConnectedPoint jumps to 25,
        /// and the later members continue as 26 to 32. Inserting or reordering members renumbers
        /// the ids, so data keyed by the old numbers would map to other properties.
        /// </summary>
        public enum myID
        {
            grMain,
            css,
            alpha,
            beta,
            rot,
            exY,
            exZ,
            insertPoint,
            BeamSegmentModelType,
            SegmentLength,
            TheoreticalLengthY,
            TheoreticalLengthZ,
            MirrorY,
            MirrorZ,
            exX,
            PositionGroup,
            StiffnessGroup,
            OriginalModelId,
            Model,
            ForcesIn,
            ForcesPosition,
            PlacementType,
            ConnectedPoint = 25,
            ConnectedBy,
            AxisX,
            AxisY,
            AxisZ,

            AlignmentType,
            AlignedPlate,
            AlignedToPlate,
        }

        public override void CreateMyDefine(LibItemDefine def)
        {
            // Each AddGroupe opens a group, and the properties added after it up to the next
            // AddGroupe belong to it.
            def.AddGroupe((int)myID.grMain, Properties.Resources.PropertiesCaption);// Common
            def.AddObject((int)myID.css, Properties.Resources.Cmd_Beam_Css, Properties.Resources.Cmd_Beam_CssTT, new CssOpCmdProp(), true, TypeUnit.TypeLong);
            def.AddBool((int)myID.MirrorY, Properties.Resources.MirrorY, Properties.Resources.MirrorYTT, false);
            def.AddBool((int)myID.MirrorZ, Properties.Resources.MirrorZ, Properties.Resources.MirrorZTT, false);
            def.AddDouble((int)myID.SegmentLength, Properties.Resources.Length, Properties.Resources.Cmd_Beam_LengthTT, 0, TypeUnit.TypeLong);
            def.AddEnum((int)myID.insertPoint, Properties.Resources.Cmd_Beam_InserPoint, Properties.Resources.Cmd_Beam_InserPoint_TT, SegInsertPointType.Start, DefInsPointList);

            def.AddGroupe((int)myID.PositionGroup, Properties.Resources.Position);
            def.AddEnum((int)myID.PlacementType, Properties.Resources.Cmd_Beam_DefinedBy, null, PlacementDefinitionType.Rotations, PlacementTypeDef);
            // The axis vectors default to the unit X, Y and Z directions. MyValidate shows them
            // only for the Vector or AxisLcs placement.
            def.AddObject((int)myID.AxisX, Properties.Resources.Cmd_Beam_Axis + " X", null, new Point3D { X = 1, Y = 0, Z = 0 }, false, TypeUnit.TypeTheoLength);
            def.AddObject((int)myID.AxisY, Properties.Resources.Cmd_Beam_Axis + " Y", null, new Point3D { X = 0, Y = 1, Z = 0 }, false, TypeUnit.TypeTheoLength);
            def.AddObject((int)myID.AxisZ, Properties.Resources.Cmd_Beam_Axis + " Z", null, new Point3D { X = 0, Y = 0, Z = 1 }, false, TypeUnit.TypeTheoLength);
            def.AddDouble((int)myID.ConnectedPoint, "Connected Point", "Connected Point", 0, TypeUnit.TypeNone);
            def.AddEnum((int)myID.ConnectedBy, Properties.Resources.Cmd_Beam_ConnectedBy, null, SegInsertPointType.Start, DefConnectedByList);

            def.AddDouble((int)myID.alpha, Properties.Resources.Cmd_Beam_Direction, Properties.Resources.Cmd_Beam_DirectionTT, 0, TypeUnit.TypeAngle);
            def.AddDouble((int)myID.beta, Properties.Resources.Cmd_Beam_Pitch, Properties.Resources.Cmd_Beam_PitchTT, 0, TypeUnit.TypeAngle);
            def.AddDouble((int)myID.rot, Properties.Resources.Cmd_Beam_Rotation, Properties.Resources.Cmd_Beam_RotationTT, 0, TypeUnit.TypeAngle);
            def.AddDouble((int)myID.exX, Properties.Resources.Cmd_Beam_Offset_ex, Properties.Resources.Cmd_Beam_Offset_ex_TT, 0, TypeUnit.TypeLong);
            def.AddDouble((int)myID.exY, Properties.Resources.Cmd_Beam_Offset_ey, Properties.Resources.Cmd_Beam_Offset_ey_TT, 0, TypeUnit.TypeLong);
            def.AddDouble((int)myID.exZ, Properties.Resources.Cmd_Beam_Offset_ez, Properties.Resources.Cmd_Beam_Offset_ez_TT, 0, TypeUnit.TypeLong);

            def.AddEnum((int)myID.AlignmentType, Properties.Resources.Align, null, AlignmentType.NonAligned, MemberAlignmentList);
            def.AddObject((int)myID.AlignedPlate, Properties.Resources.AlignedPlate, null, new PlateWithSideCmdProp { PlateSide = PlateSideCode.Right }, true, TypeUnit.TypeNone);
            def.AddObject((int)myID.AlignedToPlate, Properties.Resources.RelatedPlate, null, new PlateWithSideCmdProp { PlateSide = PlateSideCode.Right }, true, TypeUnit.TypeNone);

            def.AddGroupe((int)myID.Model, Properties.Resources.Model);
            def.AddEnum((int)myID.BeamSegmentModelType, Properties.Resources.Cmd_Beam_Model, Properties.Resources.Cmd_Beam_ModelTT, BeamSegmentModelType.LoadedInXYZ, BeamSegmentModelList);
            def.AddEnum((int)myID.ForcesIn, Properties.Resources.ForcesIn, Properties.Resources.ForcesInTT, ForcesIn.Node, DefForcesIn);
            def.AddDouble((int)myID.ForcesPosition, Properties.Resources.ForcesPosition, Properties.Resources.ForcesPositionTT, 0, TypeUnit.TypeLong);

            def.AddGroupe((int)myID.StiffnessGroup, Properties.Resources.StiffnessAnalysis);
            // Both theoretical lengths default to 6 and appear only under stiffness analysis with
            // the advanced module (see MyValidate).
            def.AddDouble((int)myID.TheoreticalLengthY, Properties.Resources.TheoreticalLengthY, Properties.Resources.TheoreticalLengthTT, 6, TypeUnit.TypeTheoLength);
            def.AddDouble((int)myID.TheoreticalLengthZ, Properties.Resources.TheoreticalLengthZ, Properties.Resources.TheoreticalLengthTT, 6, TypeUnit.TypeTheoLength);


            // Hidden string that carries segData.OriginalModelId unchanged through FromCM and
            // ToCM.
            def.AddString((int)myID.OriginalModelId, "OriginalModelId", "OriginalModelId");
        }

        /// <summary>
        /// Empty override, so the lib data is left unchanged here.
        /// </summary>
        public override void CleanUpDefaultValues(LibItemData libData, IConnectionEditorContext context, IPDSettings pDSettings, bool cleanup = true)
        {
        }

        /// <summary>
        /// Empty override, so neither libData nor cmdData is changed here.
        /// </summary>
        public override void InitializeOperation(
                LibItemData libData,
                ConnectionCmdData cmdData,
                IConnectionEditorContext context,
                IPDSettings pDSettings)
        {
        }

        /// <summary>
        /// Writes the visibility of properties into ret.UnVisibility. Setting an id to true hides
        /// it, false shows it, and some ids are set to null. The method returns false with
        /// ret.Message set on the first failed range check. Corrections such as a default
        /// cross-section go into ret.ResData, and later steps overwrite earlier flags for the same
        /// id.
        /// </summary>
        public override bool MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret)
        {
            ret.UnVisibility[(int)myID.OriginalModelId] = true; // Must be always not visible
            ret.UnVisibility[(int)myID.SegmentLength] = true; // Visible only in teacher mode
            ret.UnVisibility[(int)myID.ConnectedPoint] = true;

            if (SharedAppData.IsAppUserMode(AppUserModeType.Teacher))
            {
                ret.UnVisibility[(int)myID.SegmentLength] = false;
            }

            // stiffness analysis group
            if (context.DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eStiffness)
            {
                // All three stiffness entries follow one rule: they are shown only when the
                // analysis check is stiffness and AdvancedModuleAvailable reports true.
                ret.UnVisibility[(int)myID.StiffnessGroup] = !AdvancedModuleAvailable();
                ret.UnVisibility[(int)myID.TheoreticalLengthY] = !AdvancedModuleAvailable();
                ret.UnVisibility[(int)myID.TheoreticalLengthZ] = !AdvancedModuleAvailable();
            }
            else
            {
                ret.UnVisibility[(int)myID.StiffnessGroup] = true;
                ret.UnVisibility[(int)myID.TheoreticalLengthY] = true;
                ret.UnVisibility[(int)myID.TheoreticalLengthZ] = true;
            }

            var forceIn = data.ReadEnum<ForcesIn>((int)myID.ForcesIn);
            // A force position only makes sense for ForcesIn.Position, so it stays hidden for Node
            // and Bolts.
            if (forceIn == ForcesIn.Node || forceIn == ForcesIn.Bolts)
            {
                ret.UnVisibility[(int)myID.ForcesPosition] = true;
            }

            var positionType = data.ReadEnum<PlacementDefinitionType>((int)myID.PlacementType);
            var insertPoint = data.ReadEnum<SegInsertPointType>((int)myID.insertPoint);
            // With AxisLcs the rotation angles and the placement selector itself are hidden. The
            // three axes and ConnectedBy are set to null, and ConnectedBy is then hidden again
            // when the segment is inserted at its center, because a centered segment has no end to
            // connect by.
            if (positionType == PlacementDefinitionType.AxisLcs)
            {
                ret.UnVisibility[(int)myID.alpha] = true;
                ret.UnVisibility[(int)myID.beta] = true;
                ret.UnVisibility[(int)myID.PlacementType] = true;
                ret.UnVisibility[(int)myID.AxisX] = null;
                ret.UnVisibility[(int)myID.AxisY] = null;
                ret.UnVisibility[(int)myID.AxisZ] = null;
                ret.UnVisibility[(int)myID.ConnectedBy] = null;
                if (insertPoint == SegInsertPointType.Center)
                {
                    ret.UnVisibility[(int)myID.ConnectedBy] = true;
                }
            }
            else if (positionType == PlacementDefinitionType.Vector)
            {
                // Vector placement needs only the X direction, so the two angles, the Y/Z axes and
                // ConnectedBy are hidden. The else branch covers Rotations and hides all axis
                // inputs.
                LibCmdTools.SetVisibilityFor(new[] { myID.alpha, myID.beta, myID.AxisY, myID.AxisZ, myID.ConnectedBy }, true, ret.UnVisibility);
            }
            else
            {
                LibCmdTools.SetVisibilityFor(new[] { myID.AxisX, myID.AxisY, myID.AxisZ, myID.ConnectedBy }, true, ret.UnVisibility);
            }

            // Alignment
            AlignmentType alignment = data.ReadEnum<AlignmentType>((int)myID.AlignmentType);
            // Non-aligned segments hide both plate pickers and explicitly show rotation. Aligned
            // segments set rotation to null instead.
            if (alignment == AlignmentType.NonAligned)
            {
                ret.UnVisibility[(int)myID.AlignedPlate] = true;
                ret.UnVisibility[(int)myID.AlignedToPlate] = true;
                ret.UnVisibility[(int)myID.rot] = false;
            }
            else
            {
                ret.UnVisibility[(int)myID.rot] = null;
            }


            // Angles are turned into degrees via Degrees() and checked with a 0.001° tolerance.
            // For example, alpha = 180.0005 passes, while 180.002 fails with Cmd_Beam_Err_Alpha.
            // Beta has the narrower ±90° range.
            double alpha = data.ReadDouble((int)myID.alpha).Degrees();
            double beta = data.ReadDouble((int)myID.beta).Degrees();

            if (alpha.IsLesser(-180.001) || alpha.IsGreater(180.001))
            {
                ret.Message = Properties.Resources.Cmd_Beam_Err_Alpha;
                return false;
            }

            if (beta.IsLesser(-90.001) || beta.IsGreater(90.001))
            {
                ret.Message = Properties.Resources.Cmd_Beam_Err_Beta;
                return false;
            }

            double length = data.ReadDouble((int)myID.SegmentLength);
            // Length must lie in 0 to 10 inclusive in the units it is stored in, otherwise
            // validation fails with InvalidBeamLength.
            if (length.IsLesser(0) || length.IsGreater(10))
            {
                ret.Message = Properties.Resources.InvalidBeamLength;
                return false;
            }

            LibItemData newData = data;
            var cssVal = newData.ReadObject<CssOpCmdProp>((int)myID.css);
            // A CssId of 0 means no cross-section is chosen. The key of the first cross-section in
            // the workspace is written in and handed back through ret.ResData. ToCM applies the
            // same default.
            if (cssVal.CssId == 0)
            {
                cssVal.CssId = context.DataWs.CrossSections.First().Key;
                newData.WriteObject<CssOpCmdProp>((int)myID.css, cssVal);
                ret.ResData = newData;
            }
            // LoadedInX is not in BeamSegmentModelList. It is replaced by LoadedInXYZ_NoBending,
            // returned in ResData with an error message, and validation fails for this pass.
            if (newData.ReadEnum<BeamSegmentModelType>((int)myID.BeamSegmentModelType) == BeamSegmentModelType.LoadedInX)
            {
                newData.WriteEnum<BeamSegmentModelType>((int)myID.BeamSegmentModelType, BeamSegmentModelType.LoadedInXYZ_NoBending);
                ret.ResData = newData;
                ret.Message = Properties.Resources.Cmd_Beam_Err_LoadedInX;
                return false;
            }

            if (alignment != AlignmentType.NonAligned)
            {
                // The plate filters are set up only when the model already has a beam for this
                // item's operation id; otherwise the aligned-plate properties keep their values
                // unfiltered.
                int operationId = GetOperationID(newData);
                IConnectedBeam curBeam = context.ConnectionModel.BeamByOperationId(operationId);
                if (curBeam != null)
                {
                    PlateWithSideCmdProp plateAlignedProp = newData.ReadObject<PlateWithSideCmdProp>((int)myID.AlignedPlate);
                    // Restricts the aligned-plate choice to plates of the current beam itself,
                    // identified by operationId.
                    LibCmdTools.SetFilterForPlateOfBeam(newData, context, operationId, ret, plateAlignedProp, (int)myID.AlignedPlate, true);
                    PlateWithSideCmdProp plateAlignedToProp = newData.ReadObject<PlateWithSideCmdProp>((int)myID.AlignedToPlate);
                    // Should never happen because of filter, just checked
                    try
                    {
                        // Every beam that is aligned to a plate depends on the beam owning that
                        // plate, found by matching OperationId with AlignedToPlate.MemberId. The
                        // sort is run over these dependencies only to see whether it throws; its
                        // result is not used.
                        context.ConnectionModel.Beams.Values.TSort(
                            (m) =>
                            {
                                var prop = ConnectedBeamTools.GetParameters(m);
                                if (prop.Alignment != AlignmentType.NonAligned)
                                {
                                    var alignedTo = context.ConnectionModel.Beams.Values.FirstOrDefault(mm => mm.OperationId == prop.AlignedToPlate.MemberId);
                                    if (alignedTo != null)
                                        return new[] { alignedTo };
                                }
                                return Enumerable.Empty<IConnectedBeam>();
                            },
                            true
                        );
                    }
                    catch
                    {
                        // Any exception from the sort lands here. The aligned-to plate is cleared
                        // to ActualId 0, written back through ResData, and validation fails with
                        // the cyclic-dependency message.
                        plateAlignedToProp.ActualId = 0;
                        newData.WriteObject<PlateWithSideCmdProp>((int)myID.AlignedToPlate, plateAlignedToProp);
                        ret.ResData = newData;
                        ret.Message = "Cyclic dependency found";
                        return false;
                    }

                    // The aligned-to candidates are all added members plus the current beam, and
                    // this list is passed to the beam-and-plate filter.
                    var selectOpCmdProp = context.ConnectionModel.Beams.Values.Where(m => m.IsAddedMember()).Select(m => new SelectOpCmdProp { ActualId = m.OperationId }).ToList();
                    selectOpCmdProp.Add(new SelectOpCmdProp { ActualId = curBeam.OperationId });

                    LibCmdTools.SetFilterForBeamAndPlateOfBeam(newData, context, operationId, ret, plateAlignedToProp, (int)myID.AlignedToPlate, true, true, false, false, selectOpCmdProp);
                }
            }

            // Spetial UI for education
            if (SharedAppData.IsAppUserMode(AppUserModeType.UserStd) && SharedAppData.IsCustomUIMode())
            {
                //hide properties that all admin stuff
                foreach (int nID in Enum.GetValues(typeof(myID)))
                {
                    // In this mode every id that was not explicitly shown (false) becomes null, so
                    // only properties made visible above stay visible. This also creates an entry
                    // for every myID value, which the indexer reads in the next loop rely on.
                    if (!(ret.UnVisibility.TryGetValue(nID, out bool? v) && v == false))
                        ret.UnVisibility[nID] = null;
                }
                //initialize value if not present, otherwise will be compared to previous in ToCM
                foreach (var id in new[] { myID.Model, myID.BeamSegmentModelType, myID.ForcesIn, myID.ForcesPosition, myID.StiffnessGroup, myID.TheoreticalLengthY, myID.TheoreticalLengthZ })
                {
                    // The model and stiffness ids that ended up null are set to false, so they
                    // always carry a value.
                    if (ret.UnVisibility[(int)id] == null)
                        ret.UnVisibility[(int)id] = false;
                }
            }

            return true;
        }

        private bool AdvancedModuleAvailable()
        {
            // True only when the global data holds a non-null entry under the
            // TypeSlendernessLengthFactor key whose value, read as int, is nonzero. A missing key,
            // null or 0 all give false.
            if (CI.Common.DE.Instance.Data.TryGetValue((int)TypeUnit.TypeSlendernessLengthFactor, out object v) && v != null && (int)v != 0)
                return true;
            else
                return false;
        }

        public override void FromCM(
             LibItemData libData,
             CreateSegmentCommandData segData,
             IConnectionEditorContext context)
        {
            // Copies the command data into the sheet. Beta is stored negated, and ToCM negates it
            // again, so a round trip keeps the original sign.
            libData.WriteObject((int)myID.css, LibCmdTools.ParseCssId(segData.CrossSectionType, context?.DataWs));
            libData.WriteDouble((int)myID.alpha, segData.AngleAlpha);
            libData.WriteDouble((int)myID.beta, -1 * segData.AngleBeta);
            libData.WriteDouble((int)myID.rot, segData.RotationRx);

            libData.WriteDouble((int)myID.exX, segData.EccentricityBeginX);
            libData.WriteDouble((int)myID.exY, segData.EccentricityBeginY);
            libData.WriteDouble((int)myID.exZ, segData.EccentricityBeginZ);
            libData.WriteEnum((int)myID.PlacementType, segData.PlacementDefinition);
            Point3D vectVal = new Point3D { X = segData.DirVectX, Y = segData.DirVectY, Z = segData.DirVectZ };
            libData.WriteObject((int)myID.AxisX, vectVal);
            Point3D vecY = new Point3D { X = segData.LCSYVectX, Y = segData.LCSYVectY, Z = segData.LCSYVectZ };
            libData.WriteObject((int)myID.AxisY, vecY);
            Point3D vecZ = new Point3D { X = segData.LCSZVectX, Y = segData.LCSZVectY, Z = segData.LCSZVectZ };
            libData.WriteObject((int)myID.AxisZ, vecZ);

            // The relative position on the reference line is doubled and truncated to pick the
            // enum value: 0 gives 0, 0.5 gives 1, 1.0 gives 2, and 0.7 gives 1.4, truncated to 1.
            // ToCM reverses this by dividing by 2.0.
            SegInsertPointType insPoint = (SegInsertPointType)(int)(segData.InsertPointOnRefLine * 2);
            if (segData.PlacementDefinition == PlacementDefinitionType.AxisLcs)
            {
                // must be center or one end
                libData.WriteEnum((int)myID.ConnectedBy, insPoint == SegInsertPointType.End ? SegInsertPointType.End : SegInsertPointType.Start);
            }
            else
            {
                // Outside AxisLcs, ConnectedBy is hidden by MyValidate and is always reset to
                // Start.
                libData.WriteEnum((int)myID.ConnectedBy, SegInsertPointType.Start);
            }

            // DefInsPointList has no End entry, so an end position is shown as Start. For AxisLcs
            // the actual end is kept in ConnectedBy above.
            if (insPoint == SegInsertPointType.End)
                insPoint = SegInsertPointType.Start;
            libData.WriteEnum((int)myID.insertPoint, insPoint);

            libData.WriteEnum((int)myID.BeamSegmentModelType, segData.SegmentEndBehavior);
            libData.WriteDouble((int)myID.SegmentLength, segData.Length);

            libData.WriteDouble((int)myID.TheoreticalLengthY, segData.TheoreticalLengthY);
            libData.WriteDouble((int)myID.TheoreticalLengthZ, segData.TheoreticalLengthZ);
            libData.WriteBool((int)myID.MirrorY, segData.MirrorY);
            libData.WriteBool((int)myID.MirrorZ, segData.MirrorZ);

            libData.WriteString((int)myID.OriginalModelId, segData.OriginalModelId);

            libData.WriteEnum((int)myID.ForcesIn, segData.ForceIn);
            libData.WriteDouble((int)myID.ForcesPosition, segData.ForceAbsPosition);

            libData.WriteEnum<AlignmentType>((int)myID.AlignmentType, segData.Alignment);
            // The aligned plate is stored as a composite id built from this item's own operation
            // id and the plate index. The aligned-to plate uses the referenced member's id, so
            // ToCM can recover both parts.
            libData.WriteObject<PlateWithSideCmdProp>((int)myID.AlignedPlate, new PlateWithSideCmdProp { PlateSide = segData.AlignedPlateSide, ActualId = LibCmdTools.CreateCompositeID_BeamAndPlateOfBeam(GetOperationID(libData), segData.AlignedPlateIndex) });
            libData.WriteObject<PlateWithSideCmdProp>((int)myID.AlignedToPlate, new PlateWithSideCmdProp { PlateSide = segData.AlignedToPlateSide, ActualId = LibCmdTools.CreateCompositeID_BeamAndPlateOfBeam(segData.AlignedToPlate.MemberId, segData.AlignedToPlate.PlateIndex) });
        }

        /// <summary>
        /// Writes the sheet back into the command data. Values guarded by ContainsId keep their
        /// existing segData value, or take a fixed default, when the id is absent. The guarded ones
        /// are placement, insert point, theoretical lengths, original model id, forces and
        /// alignment.
        /// </summary>
        public override void ToCM(
           CreateSegmentCommandData segData,
           LibItemData libData,
           IConnectionEditorContext context)
        {
            int cssItemID = libData.ReadObject<CssOpCmdProp>((int)myID.css).CssId;
            if (cssItemID == 0)
            {
                cssItemID = context.DataWs.CrossSections.First().Key;
            }
            // The cross-section is passed as "#" followed by its id, for example id 12 gives
            // "#12". An id of 0 falls back to the first workspace cross-section, as in MyValidate.
            segData.CrossSectionType = "#" + cssItemID;

            if (libData.ContainsId((int)myID.PlacementType))
            {
                segData.PlacementDefinition = libData.ReadEnum<PlacementDefinitionType>((int)myID.PlacementType);
            }
            else
            {
                segData.PlacementDefinition = PlacementDefinitionType.Rotations;
            }
            // Center is the default when no insert point is stored.
            SegInsertPointType insPoint = SegInsertPointType.Center;
            if (libData.ContainsId((int)myID.insertPoint))
            {
                insPoint = libData.ReadEnum<SegInsertPointType>((int)myID.insertPoint);
            }
            // Both vector-based placements copy all three axes. The position on the reference line
            // is then 0.5 for a centered segment, always 0 for Vector, and for AxisLcs 0 or 1
            // depending on whether ConnectedBy is Start.
            if (segData.PlacementDefinition == PlacementDefinitionType.AxisLcs || segData.PlacementDefinition == PlacementDefinitionType.Vector)
            {
                Point3D vec;
                vec = libData.ReadObject<Point3D>((int)myID.AxisX);
                segData.DirVectX = vec.X;
                segData.DirVectY = vec.Y;
                segData.DirVectZ = vec.Z;
                vec = libData.ReadObject<Point3D>((int)myID.AxisY);
                segData.LCSYVectX = vec.X;
                segData.LCSYVectY = vec.Y;
                segData.LCSYVectZ = vec.Z;
                vec = libData.ReadObject<Point3D>((int)myID.AxisZ);
                segData.LCSZVectX = vec.X;
                segData.LCSZVectY = vec.Y;
                segData.LCSZVectZ = vec.Z;
                if (insPoint == SegInsertPointType.Center)
                {
                    segData.InsertPointOnRefLine = 0.5; // center
                }
                else if (segData.PlacementDefinition == PlacementDefinitionType.Vector)
                {
                    segData.InsertPointOnRefLine = 0;
                }
                else
                {
                    segData.InsertPointOnRefLine = (libData.ReadEnum<SegInsertPointType>((int)myID.ConnectedBy) != SegInsertPointType.Start ? 1 : 0);
                }
            }
            else
            {
                // Rotations placement maps the enum value back to a position: 0 gives 0, 1 gives
                // 0.5 and 2 gives 1.0, the inverse of the doubling in FromCM. The & 3 keeps only
                // the two low bits before dividing.
                segData.InsertPointOnRefLine = ((int)insPoint & 3) / 2.0;
            }
            segData.AngleAlpha = libData.ReadDouble((int)myID.alpha);
            // Negated back to undo the sign flip in FromCM.
            segData.AngleBeta = -1 * libData.ReadDouble((int)myID.beta);
            segData.RotationRx = libData.ReadDouble((int)myID.rot);
            segData.EccentricityBeginX = libData.ReadDouble((int)myID.exX);
            segData.EccentricityBeginY = libData.ReadDouble((int)myID.exY);
            segData.EccentricityBeginZ = libData.ReadDouble((int)myID.exZ);
            // Only begin eccentricities are edited, so the end eccentricities always equal them.
            segData.EccentricityEndX = segData.EccentricityBeginX;
            segData.EccentricityEndY = segData.EccentricityBeginY;
            segData.EccentricityEndZ = segData.EccentricityBeginZ;
            segData.MirrorY = libData.ReadBool((int)myID.MirrorY);
            segData.MirrorZ = libData.ReadBool((int)myID.MirrorZ);
            segData.SegmentEndBehavior = libData.ReadEnum<BeamSegmentModelType>((int)myID.BeamSegmentModelType);
            segData.Length = libData.ReadDouble((int)myID.SegmentLength);
            // Only the Y id is tested, but both values are read, since the two are always defined
            // together.
            if (libData.ContainsId((int)myID.TheoreticalLengthY))
            {
                segData.TheoreticalLengthY = libData.ReadDouble((int)myID.TheoreticalLengthY);
                segData.TheoreticalLengthZ = libData.ReadDouble((int)myID.TheoreticalLengthZ);
            }
            if (libData.ContainsId((int)myID.OriginalModelId))
            {
                segData.OriginalModelId = libData.ReadString((int)myID.OriginalModelId);
            }
            if (libData.ContainsId((int)myID.ForcesIn))
            {
                segData.ForceIn = libData.ReadEnum<ForcesIn>((int)myID.ForcesIn);
            }
            if (libData.ContainsId((int)myID.ForcesPosition))
            {
                segData.ForceAbsPosition = libData.ReadDouble((int)myID.ForcesPosition);
            }

            if (libData.ContainsId((int)myID.AlignmentType))
            {
                segData.Alignment = libData.ReadEnum<AlignmentType>((int)myID.AlignmentType);
                if (segData.Alignment != AlignmentType.NonAligned)
                {
                    PlateWithSideCmdProp plateProp = libData.ReadObject<PlateWithSideCmdProp>((int)myID.AlignedPlate);
                    if (plateProp?.ActualId != 0)
                    {
                        // Only the plate index is kept from the aligned plate; its member part is
                        // this item's own operation id, as built in FromCM.
                        LibCmdTools.ExtractBeamAndPlateOfBeamID(plateProp.ActualId, out _, out int memberPlateIndex);
                        segData.AlignedPlateIndex = memberPlateIndex;
                        segData.AlignedPlateSide = plateProp.PlateSide;
                    }
                    plateProp = libData.ReadObject<PlateWithSideCmdProp>((int)myID.AlignedToPlate);
                    if (plateProp?.ActualId != 0)
                    {
                        // Both parts of the aligned-to composite id are used, rebuilding the
                        // member and plate reference that FromCM split apart.
                        LibCmdTools.ExtractBeamAndPlateOfBeamID(plateProp.ActualId, out int memberId, out int memberPlateIndex);
                        segData.AlignedToPlate = new PlateIndexOfMember { MemberId = memberId, PlateIndex = memberPlateIndex };
                        segData.AlignedToPlateSide = plateProp.PlateSide;
                    }
                }
            }
        }
    } // class
} // namespace
