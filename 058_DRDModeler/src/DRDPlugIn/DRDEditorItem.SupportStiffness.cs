/*
 * Keeps support stiffness and member-end internal forces in step with the wall, diaphragm or 1D
 * member geometry, and builds the 2D presenter settings. Changes are not written straight to the
 * workspace: each updater appends Add, Set or Remove records to a shared list (types "drdGeom",
 * "drdLoads", "drdIForces") and edits the cached data objects in place. New internal-force ids
 * come from a counter passed by ref and seeded from the highest existing force id, so ids stay
 * unique across several calc cases in one pass. Point-support lookup matches supports by their
 * position along the single common member reference line.
 */
using CI.GiCL2D;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Data;
using SyneLin.DRDesignCalculator;
using SyneLin.DRDesignPresenter;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssService.Gcss.Service;
using System ;
using System.Collections.Generic;
using System.Windows ;
using System.Linq;

namespace DRDModeler.DRDPlugIn
{
    public partial class DRDEditorItem : SyneLin.DRDesignDRModel2DClearSript.IScriptExecutionContext, IDRDEditorItem, IDisposable, IDRDEditorContext, IDRDesignDataRepository
    {
        /// <summary>
        /// Returns the workspace id of a point support at the same place along the member as the
        /// checked item, or -1. This works only when a 1D member exists and the checked item
        /// qualifies for reconnecting internal forces.
        /// </summary>
        private int GetPointSupportOnItemPosition(int checkedItemId)
        {
            // The whole search needs a 1D member in the geometry. Without one there is no member
            // reference line to measure along, so the method falls through to -1.
            if (myWsData.Geometry.Values.Any(c => c.CommandId.CompareTo(DRDesignCmdTypes.CreateMember1DCommandGuid) == 0))
            {
                var geomItem = myWsData.Geometry.Values.FirstOrDefault(clu => clu.Id == checkedItemId);
                if (geomItem != null && IsGeomItemAvailableToReconnectIntForces(geomItem))
                {
                    if (DRDesignModel2D == null)
                        return -1;
                    IList<int> maskGroupIds = null;
                    SyneLin.DRDesign.Member1DCommonRefLines commonRefLines = ReinforcementHelper.GetCommonRefLines(DRDesignModel2D.Member, maskGroupIds);
                    // Positions are measured along one line only. If there is no common reference
                    // line, or there are several, there is no single axis to compare along and the
                    // method gives -1.
                    var memberRefLine = commonRefLines != null && commonRefLines.RefLines.Count == 1 ? commonRefLines.RefLines.FirstOrDefault() : null;
                    if (memberRefLine == null)
                        return -1;
                    // The checked item must also appear in the 2D model as a PointSupport2D. A
                    // qualifying fixing device or hanging that the model does not turn into a
                    // point support therefore yields -1.
                    var support = DRDesignModel2D != null ? DRDesignModel2D.Member.Supports.FirstOrDefault(clv => clv.Id == checkedItemId) : null;
                    if (support == null || !(support is PointSupport2D))
                        return -1;
                    // Direction vector of the whole reference line, from its start point to the
                    // end point of its last segment. Any bends in between are ignored, so the
                    // comparison uses a straight chord.
                    var dccc = new Vector(memberRefLine.Geometry.Segments.LastOrDefault().EndPoint.X - memberRefLine.Geometry.StartPoint.X, memberRefLine.Geometry.Segments.LastOrDefault().EndPoint.Y - memberRefLine.Geometry.StartPoint.Y);
                    var point = (support as PointSupport2D).Point;
                    // Scalar from Funcs2D.PointToLine for the checked support point against the
                    // chord. Every candidate support below is measured the same way, so only equal
                    // values matter, not what the number means.
                    double length = Funcs2D.PointToLine(memberRefLine.Geometry.StartPoint, dccc, point.Point);
                    // Scans ordinary and distributed point supports in workspace order and returns
                    // the first one whose measure matches. If the checked item is itself a point
                    // support, it is among the candidates and can match itself.
                    foreach (var memberSupport in myWsData.Geometry.Values.Where(clt => clt.CommandId.CompareTo(DRDesignCmdTypes.CreatePointSupportCommandGuid) == 0 || clt.CommandId.CompareTo(DRDesignCmdTypes.CreatePointSupportDistributedCommandGuid) == 0))
                    {
                        var geomSupport = DRDesignModel2D.Member.Supports.FirstOrDefault(clx => clx.Id == memberSupport.Id);
                        if (geomSupport != null && geomSupport is PointSupport2D)
                        {
                            double length2 = Funcs2D.PointToLine(memberRefLine.Geometry.StartPoint, dccc, (geomSupport as PointSupport2D).Point.Point);
                            // Tolerance 0.001 absorbs rounding. For example, measures of 2.5004
                            // and 2.5 count as the same position.
                            if (length.IsEqual(length2, 0.001))
                            {
                                return memberSupport.Id;
                            }
                        }
                    }
                }
            }
            return -1;
        }
        /// <summary>
        /// Decides whether a geometry item can carry a support reaction. Plain and distributed
        /// point supports always can. Fixing devices and hangings can only when their "IsSupport"
        /// parameter is set. Every other command type gives false.
        /// </summary>
        private bool IsGeomItemAvailableToReconnectIntForces(GeomData geomData)
        {
            if (geomData.CommandId.CompareTo(DRDesignCmdTypes.CreatePointSupportCommandGuid) == 0
                || geomData.CommandId.CompareTo(DRDesignCmdTypes.CreatePointSupportDistributedCommandGuid) == 0)
            {
                return true;
            }
            if (geomData.CommandId.CompareTo(DRDesignCmdTypes.CreateFixingDeviceCommandGuid) == 0
                || geomData.CommandId.CompareTo(DRDesignCmdTypes.CreateHangingCommandGuid) == 0)
            {
                // The flag is read as a string parameter keyed by the item's command id and item
                // id.
                StringParam isSupport = GetCommandParam(geomData.CommandId, new IntParam() { Value = geomData.Id }, new StringParam { Value = "IsSupport" });
                if (isSupport != null && !string.IsNullOrEmpty(isSupport.Value))
                {
                    // Case-sensitive exact match: only "True" enables the item, so "true" or "1"
                    // give false. A null or empty value falls to false below.
                    return isSupport.Value.Equals("True");
                }
                return false;
            }
            return false;
        }

        DRModel2DPresenterSetup CreateModel2DPresenterSetup(GeometrySetupData geometrySetupData, DRDDrawingSetup dRDDrawingSetup,
            PaletteSettingData paletteSetting)
        {
            // Off (no drawing setup, or dimension lines disabled) maps to presenter value 0.
            // Otherwise every setup value is shifted up by one: setup value 0 becomes 1, setup
            // value 1 becomes 2.
            int drawDimensionLineType = dRDDrawingSetup != null && dRDDrawingSetup.DrawDimensionLines ? (int)dRDDrawingSetup.DimensionLinesType + 1 : 0;

            // When a drawing setup is given it overrides grid, reinforcement and actual item, sets
            // the command id to Guid.Empty and forces the actual item to be drawn. Cut line,
            // supports and fill always come from geometrySetupData, so that argument must be
            // non-null.
            var modelSettings =  new DRModel2DPresenterSetup
            {
                DrawGrid = dRDDrawingSetup != null ? dRDDrawingSetup.DrawGrid : geometrySetupData.DrawGrid,
                DrawInputLoad = false,
                DrawCutLine = geometrySetupData.DrawCutLine,
                DrawReinforcement = dRDDrawingSetup != null ? dRDDrawingSetup.DrawReinfocement : geometrySetupData.DrawReinforcement,
                DrawSupports = geometrySetupData.DrawSupports,
                DrawSolverData = false,
                ActualItemId = dRDDrawingSetup != null ? dRDDrawingSetup.ActualMemberPartId : geometrySetupData.ActualItemId,
                ActualItemCommandId = dRDDrawingSetup != null ? Guid.Empty : geometrySetupData.ActualItemCommandId,
                DrawActualItem = dRDDrawingSetup != null || geometrySetupData.ActualItemDrawingType != ActualItemDrawingType.NotDraw,
                TypeIdentStr = "drdGeom",
                LabelModelItemName = dRDDrawingSetup != null && dRDDrawingSetup.DisplayMemberLabel,
                PaletteSetting = paletteSetting,
                FillRegion = geometrySetupData.FillRegion,
                DrawLcs = dRDDrawingSetup != null && dRDDrawingSetup.DrawBeamLCS,
                DimensionLinesType = (SyneLin.DRDesignPresenter.DimensionLinesType)drawDimensionLineType,
                DrawCrossSections = dRDDrawingSetup != null && dRDDrawingSetup.DrawBeamCss,
            };

            return modelSettings;
        }

        /// <summary>
        /// Picks the master item whose section sets the default stiffness. It first uses the wall
        /// named by the support's master path. If that path is missing or not a wall reference, or
        /// the id is not found, it uses the first wall, diaphragm or 1D member in the geometry. It
        /// returns false when there is no workspace or no such item.
        /// </summary>
        private bool UpdateDefaultLineSupportStiffness(LineSupportData support)
        {
            if (myWsData != null)
            {
                GeomData masterItem = null;
                if (support.MasterComponentPath != null && support.MasterComponentPath.IsWallByOperationArg())
                {
                    int id = support.MasterComponentPath.ParseWallOperationId();
                    masterItem = myWsData.Geometry.Values.FirstOrDefault(cly => cly.Id == id);
                }

                masterItem = masterItem == null ? myWsData.Geometry.Values.FirstOrDefault(p => p.CommandId.CompareTo(DRDesignCmdTypes.CreateWallCommandGuid) == 0
                                                                                           || p.CommandId.CompareTo(DRDesignCmdTypes.CreateDiaphragmCommandGuid) == 0
                                                                                           || p.CommandId.CompareTo(DRDesignCmdTypes.CreateMember1DCommandGuid) == 0)
                             : masterItem;

                if (masterItem != null)
                {
                    return UpdateDefaultLineSupportStiffness(support, masterItem);
                }
            }
            return false;
        }

        /// <summary>
        /// Recomputes default stiffness from the master item's elastic modulus and thickness. It
        /// leaves user-set X and Y values alone and returns true only when a material was resolved
        /// and values were written. When both X and Y are user-set, nothing is done, so even Rz
        /// stays as it is.
        /// </summary>
        private bool UpdateDefaultLineSupportStiffness(LineSupportData support, GeomData geomData)
        {
            if (support.IsUserStiffnessX && support.IsUserStiffnessY)
            {
                return false;
            }
            IMaterial material = null;
            // Fallback thickness. The 1D member branch never replaces it, so member-based supports
            // are always computed with 0.2.
            double thickness = 0.2;
            int materialId = 0;
            string materialName = string.Empty;

            // The item data is converted to its design form according to its command type. The
            // result is then tried as wall, diaphragm and 1D member in turn, and the first type
            // that matches decides the branch.
            var ld = myOwner.LibDataFactory.CreateType(geomData.CommandId);
            var wallData = ld.ToDRD(geomData.Data) as WallData;
            if (wallData != null)
            {
                thickness = wallData.Thickness;
                materialName = wallData.MaterialName;
                // Material names of the form "#<id>" point to a workspace material, e.g. "#12"
                // gives id 12. int.Parse throws if the text after '#' is not an integer. Any other
                // name leaves id 0.
                if (!string.IsNullOrEmpty(materialName) && materialName.Substring(0, 1).Equals("#"))
                {
                    materialId = int.Parse(materialName.Substring(1, materialName.Length - 1)); 
                }

                // Uses the material with the parsed id when it exists. Otherwise, including the
                // unparsed id 0 when no material has id 0, it takes the first EN_CONCRETE
                // material. If neither exists, the method returns false.
                MaterialData wallMaterial = myWsData.Materials.Values.Any(m => m.Id == materialId) ?
                        myWsData.Materials.Values.FirstOrDefault(m => m.Id == materialId) :
                        myWsData.Materials.Values.FirstOrDefault(m => m.IdMprl.Type == MaterialType.EN_CONCRETE);

                if (wallMaterial == null)
                {
                    return false;
                }
                else
                {
                    // The workspace material must convert to a library material through the
                    // conversion table, because its E modulus feeds the stiffness formula. If the
                    // conversion fails, the method returns false and the support is left
                    // untouched.
                    ConversionTableAdapter adapter = new ConversionTableAdapter(myWsData.Materials);
                    if (!adapter.TryGetSMMaterial(wallMaterial.Id, out material))
                        return false;
                }
            }
            else
            {
                // Diaphragms follow the same "#<id>" naming, fallback-to-concrete and conversion
                // rules as walls.
                var diaphragmData = ld.ToDRD(geomData.Data) as DiaphragmData;
                if (diaphragmData != null)
                {
                    thickness = diaphragmData.Thickness;
                    materialName = diaphragmData.MaterialName;
                    if (!string.IsNullOrEmpty(materialName) && materialName.Substring(0, 1).Equals("#"))
                    {
                        materialId = int.Parse(materialName.Substring(1, materialName.Length - 1));
                    }

                    MaterialData wallMaterial = myWsData.Materials.Values.Any(m => m.Id == materialId) ?
                            myWsData.Materials.Values.FirstOrDefault(m => m.Id == materialId) :
                            myWsData.Materials.Values.FirstOrDefault(m => m.IdMprl.Type == MaterialType.EN_CONCRETE);

                    if (wallMaterial == null)
                    {
                        return false;
                    }
                    else
                    {
                        ConversionTableAdapter adapter = new ConversionTableAdapter(myWsData.Materials);
                        if (!adapter.TryGetSMMaterial(wallMaterial.Id, out material))
                            return false;
                    }
                }
                else
                {//member 1d
                    var ldMember = ld.ToDRD(geomData.Data) as Member1DData;
                    if (ldMember != null)
                    {
                        // The member's cross-section is taken from the workspace by the id parsed
                        // from its name. Its first component supplies the material, and a missing
                        // or empty section gives false.
                        int crossSectionId = ParseID(ldMember.CrossSectionName);
                        ICrossSection crossSection = CreateCrossSection(myWsData.CrossSections[crossSectionId]);
                        if (crossSection == null || crossSection.Components.Items.Count == 0)
                            return false;

                        material = crossSection.Components.Items.FirstOrDefault().Material;

                    }
                }
            }


            if (material != null)
            {
                double stiffnessX = 0;
                double stiffnessY = 0;
                double stiffnessRz = 0;
                GetDefaultLineSupportStiffness(material.E, thickness, out stiffnessX, out stiffnessY, out stiffnessRz);
                // User-marked X and Y stiffnesses keep their values. Rz has no user flag and is
                // always replaced by the computed value.
                support.StiffnessX = support.IsUserStiffnessX ? support.StiffnessX : stiffnessX;
                support.StiffnessY = support.IsUserStiffnessY ? support.StiffnessY : stiffnessY;
                support.StiffnessRz = stiffnessRz;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Thin wrapper so other code can get the default stiffness triple from E and thickness
        /// without an editor instance. All three values come from
        /// DRDCalculationTools.CalculateSupportStiffness.
        /// </summary>
        internal static void GetDefaultLineSupportStiffness(double Emodulus, double thickness, out double stiffnessX, out double stiffnessY, out double stiffnessRz)
        {
            DRDCalculationTools.CalculateSupportStiffness(Emodulus, thickness, out stiffnessX, out stiffnessY, out stiffnessRz);
        }

        /// <summary>
        /// Refreshes the default stiffness of line supports after geomData changed, writes each
        /// changed one back into its workspace record and queues a "drdGeom" Set. Supports that
        /// already have a queued Set in addData are skipped, so one batch never holds two Set
        /// records for the same support.
        /// </summary>
        private void UpdateLineSupportStiffness(GeomData geomData, List<SyneLin.Common.WsDataRecord> addData)
        {
            foreach (var lineSupport in myWsData.Geometry.Values.Where(g => g.CommandId.CompareTo(DRDesignCmdTypes.CreateLineSupportCommandGuid) == 0))
            {
                ILibDataItem ld = myOwner.LibDataFactory.CreateType(lineSupport.CommandId);
                LineSupportData ls = ld.ToDRD(lineSupport.Data) as LineSupportData;
                if (ls != null && !addData.Any(k => k.Id == lineSupport.Id && k.Type == "drdGeom" && k.Action == SyneLin.Common.WsDataRecordAction.Set))
                {
                    // -1 stands for "not tied to a wall". Only supports whose master path refers
                    // to a wall by operation id get a real wall id.
                    int wallId = !string.IsNullOrEmpty(ls.MasterComponentPath) && ls.MasterComponentPath.IsWallByOperationArg() ? ls.MasterComponentPath.ParseWallOperationId() : -1;

                    // Supports on a wall edge are only recalculated when that wall is the changed
                    // item. Supports not on an edge are recalculated against whatever item was
                    // passed in.
                    if (!ls.OnWallEdge || wallId == geomData.Id)
                    {
                        if (UpdateDefaultLineSupportStiffness(ls, geomData))
                        {
                            // The changed LineSupportData is copied back into the stored geometry
                            // data first, so the queued record carries the new stiffness.
                            ld.UpdateLibItemData(lineSupport.Data, ls);
                            addData.Add(new SyneLin.Common.WsDataRecord()
                            {
                                Action = SyneLin.Common.WsDataRecordAction.Set,
                                Id = lineSupport.Id,
                                Type = "drdGeom",
                                Value = lineSupport
                            });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Re-syncs the end internal forces of one 1D member in every compact-input load case.
        /// Changed cases are queued as "drdLoads" Set records. lastId starts at the highest force
        /// id, or 0 when there are none, e.g. 7 gives new ids 8, 9 and so on across all cases.
        /// </summary>
        private void UpdateEndsForces(GeomData geomData, List<SyneLin.Common.WsDataRecord> addData)
        {
            int lastId = 0;
            if (myWsData.Forces.Count > 0)
            {
                lastId = myWsData.Forces.Values.Max(f => f.Id);
            }

            foreach (CalcCaseData calcCaseData in myWsData.Loads.Values.Where(c => c.LoadInputType == LoadInputType.LIT_Compact))
            {
                if (UpdateEndsForcesCalcCase(geomData, calcCaseData, addData, true, ref lastId))
                {
                    addData.Add(new SyneLin.Common.WsDataRecord()
                    {
                        Action = SyneLin.Common.WsDataRecordAction.Set,
                        Id = calcCaseData.Id,
                        Type = "drdLoads",
                        Value = calcCaseData
                    });
                }
            }
        }

        /// <summary>
        /// Makes a calc case hold internal forces only at the trimmed ends of the member. It
        /// removes forces at ends that are not trimmed, moves kept end forces onto the current
        /// length and adds any missing begin or end force. It returns true when the case's force
        /// list changed. Non-compact cases and items that are not 1D members return false.
        /// </summary>
        private bool UpdateEndsForcesCalcCase(GeomData geomData, CalcCaseData calcCaseData, List<SyneLin.Common.WsDataRecord> addData, bool checkExistingItems, ref int lastId)
        {
            if (calcCaseData.LoadInputType != LoadInputType.LIT_Compact)
            {
                return false;
            }

            var ld = myOwner.LibDataFactory.CreateType(geomData.CommandId);
            var member1DData = ld.ToDRD(geomData.Data) as Member1DData;
            if (member1DData == null)
            {
                return false;
            }

            TrimMemberType trimMemberType = member1DData.TrimMember;
            List<int> updatedForces = new List<int>();
            bool forcesInBeginning = false;
            bool forcesInEnd = false;

            // With checkExistingItems false, existing forces are not looked at, so a new force is
            // added at every trimmed end even if one is already there.
            if (checkExistingItems)
            {
                foreach (int intForceId in calcCaseData.InternalForces)
                {
                    InternalForcesData intForceData = null;
                    if (myWsData.Forces.TryGetValue(intForceId, out intForceData) &&
                        intForceData.BeamId == geomData.Id)
                    {
                        // Position 0 within 1e-06 counts as the beginning, and every other
                        // position counts as the end. If the beginning is not trimmed, the force
                        // is queued for removal. If it is trimmed, the force is kept and marks the
                        // beginning as done.
                        if (intForceData.AbsPosition.IsZero(1e-06))
                        {
                            if (trimMemberType == TrimMemberType.TMT_None || trimMemberType == TrimMemberType.TMT_End)
                            {
                                addData.Add(new SyneLin.Common.WsDataRecord()
                                {
                                    Action = SyneLin.Common.WsDataRecordAction.Remove,
                                    Id = intForceId,
                                    Type = "drdIForces"
                                });
                                updatedForces.Add(intForceId);
                            }
                            else
                            {
                                forcesInBeginning = true;
                            }
                        }
                        else
                        {
                            // Example: TrimMember End, length 4, forces at 0 and 3.5. The force at
                            // 0 is removed, and the one at 3.5 is kept and moved to 4 with a Set
                            // record. No force is added, and the method returns true because of
                            // the removal.
                            if (trimMemberType == TrimMemberType.TMT_None || trimMemberType == TrimMemberType.TMT_Beginning)
                            {
                                addData.Add(new SyneLin.Common.WsDataRecord()
                                {
                                    Action = SyneLin.Common.WsDataRecordAction.Remove,
                                    Id = intForceId,
                                    Type = "drdIForces"
                                });
                                updatedForces.Add(intForceId);
                            }
                            else
                            {
                                forcesInEnd = true;
                                // Only a position that differs from the length produces a Set
                                // record, so a repeated run with an unchanged length adds nothing.
                                if (!intForceData.AbsPosition.IsEqual(member1DData.Length, 1e-06))
                                {
                                    intForceData.AbsPosition = member1DData.Length;
                                    addData.Add(new SyneLin.Common.WsDataRecord()
                                    {
                                        Action = SyneLin.Common.WsDataRecordAction.Set,
                                        Id = intForceId,
                                        Type = "drdIForces",
                                        Value = intForceData
                                    });
                                }
                            }
                        }
                    }
                }
            }

            //add new forces
            List<int> addIntForces = new List<int>();
            // A trimmed beginning with no kept force gets a new force at position 0 flagged
            // IsBegin. Its id is taken from the shared counter.
            if (trimMemberType == TrimMemberType.TMT_Both || trimMemberType == TrimMemberType.TMT_Beginning)
            {
                if (!forcesInBeginning)
                {
                    InternalForcesData intForcesDataBeg = new InternalForcesData()
                    {
                        Id = ++lastId,
                        IsBegin = true,
                        BeamId = geomData.Id,
                        AbsPosition = 0,
                        CommandId = DRDesignCmdTypes.CreateInternalForceCommandGuid,
                    };
                    addData.Add(new SyneLin.Common.WsDataRecord()
                    {
                        Action = SyneLin.Common.WsDataRecordAction.Add,
                        Id = intForcesDataBeg.Id,
                        Type = "drdIForces",
                        Value = intForcesDataBeg
                    });
                    addIntForces.Add(intForcesDataBeg.Id);
                }
            }
            // Same for the end, placed at the member length. With TMT_Both and no existing forces,
            // this gives ids lastId+1 and lastId+2.
            if (trimMemberType == TrimMemberType.TMT_Both || trimMemberType == TrimMemberType.TMT_End)
            {
                if (!forcesInEnd)
                {
                    InternalForcesData intForcesDataEnd = new InternalForcesData()
                    {
                        Id = ++lastId,
                        IsBegin = false,
                        BeamId = geomData.Id,
                        AbsPosition = member1DData.Length,
                        CommandId = DRDesignCmdTypes.CreateInternalForceCommandGuid,
                    };
                    addData.Add(new SyneLin.Common.WsDataRecord()
                    {
                        Action = SyneLin.Common.WsDataRecordAction.Add,
                        Id = intForcesDataEnd.Id,
                        Type = "drdIForces",
                        Value = intForcesDataEnd
                    });

                    addIntForces.Add(intForcesDataEnd.Id);
                }
            }
            // The calc case's force list is edited only here, after the scan over it has finished.
            // Removals collected during the loop are applied before the new ids are appended.
            if (updatedForces.Count > 0 || addIntForces.Count > 0)
            {
                foreach (int removeIntForcesId in updatedForces)
                {
                    calcCaseData.InternalForces.Remove(removeIntForcesId);
                }
                foreach (int addIntForcesId in addIntForces)
                {
                    calcCaseData.InternalForces.Add(addIntForcesId);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Picks the internal-force update by model content. A frame joint takes precedence over 1D
        /// members. With no 2D model, or neither kind of item, it returns null and queues nothing.
        /// </summary>
        string UpdateInternalForces(List<SyneLin.Common.WsDataRecord> addData)
        {
            if (DRDesignModel2D == null)
                return null;

            if (myWsData.Geometry.Values.Any(g => g.CommandId.CompareTo(DRDesignCmdTypes.CreateFrameJointCommandGuid) == 0))
            {
                return UpdateInternalForces_FrameJoint(addData);
            }
            if (myWsData.Geometry.Values.Any(g => g.CommandId.CompareTo(DRDesignCmdTypes.CreateMember1DCommandGuid) == 0))
            {
                return UpdateInternalForces_Member1D(addData);
            }
            return null;
        }

        /// <summary>
        /// For a frame joint, gives each joined member one internal-force record per compact load
        /// case. Each member reuses a suitable existing force where possible and gets a new one
        /// otherwise. The case's list is then reconciled by UpdateIntForcesInCalcCase. It always
        /// returns null.
        /// </summary>
        string UpdateInternalForces_FrameJoint(List<SyneLin.Common.WsDataRecord> addData)
        {
            GeomData geomData = myWsData.Geometry.Values.FirstOrDefault(g => g.CommandId.CompareTo(DRDesignCmdTypes.CreateFrameJointCommandGuid) == 0);
            if (geomData != null)//joint
            {
                List<Model2DGroup> joinedMembers = new List<Model2DGroup>();
                FrameJointData frameJointData = myOwner.LibDataFactory.CreateType(DRDesignCmdTypes.CreateFrameJointCommandGuid).ToDRD(geomData.Data) as FrameJointData;
                if (frameJointData != null)//add joined members
                {
                    IList<DRDesignCmdData> members = frameJointData.GetMembersData();
                    if (members != null && members.Count > 0)
                    {
                        // foreach casts every entry to Member1DData, so the joint's member list
                        // must hold only member data. Members without a positive operation id, or
                        // without a matching model group, are skipped.
                        foreach (Member1DData frameJointMember in members)
                        {
                            if (frameJointMember.OperationId > 0)
                            {
                                Model2DGroup memberGroup = DRDesignModel2D.Member.Groups.FirstOrDefault(m => m.OperationId == frameJointMember.OperationId);
                                if (memberGroup != null)
                                {
                                    joinedMembers.Add(memberGroup);
                                }
                            }
                        }
                    }
                }
                //update int forces
                int lastId = myWsData.Forces.Count > 0 ? myWsData.Forces.Values.Max(f => f.Id) : 0;
                foreach (CalcCaseData calcCaseData in myWsData.Loads.Values.Where(c => c.CommandId.CompareTo(DRDesignCmdTypes.CreateLoadCaseCommandGuid) == 0 && c.LoadInputType == LoadInputType.LIT_Compact))
                {
                    // Copy of the case's original force ids, taken before any update. It is the
                    // pool of candidates and is later passed to UpdateIntForcesInCalcCase with the
                    // ids actually used.
                    List<int> orgIntForces = calcCaseData.InternalForces != null ? new List<int>(calcCaseData.InternalForces) : new List<int>();
                    List<int> updIntForces = new List<int>();
                    foreach (Model2DGroup memberGroup in joinedMembers)
                    {
                        List<InternalForcesData> calcCasesForces = new List<InternalForcesData>();
                        // Forces already claimed by an earlier joined member in this case are left
                        // out. This way two members never share one force record.
                        foreach (int intForceId in orgIntForces)
                        {
                            InternalForcesData intForce = myWsData.Forces.Values.FirstOrDefault(f => f.Id == intForceId);
                            if (intForce != null && !updIntForces.Contains(intForce.Id))
                            {
                                calcCasesForces.Add(intForce);
                            }
                        }
                        int updIntForcesId = UpdateInternalForce(addData, calcCasesForces, memberGroup, ref lastId);
                        // A result of -1, for a group without member parameters, is not recorded.
                        if (updIntForcesId > 0)
                            updIntForces.Add(updIntForcesId);
                    }
                    UpdateIntForcesInCalcCase(addData, calcCaseData, orgIntForces, updIntForces);
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the id of the internal force tied to one joint member, either reused from the
        /// candidates or newly created, or -1 when the group has no IMember1DParam. Either way the
        /// force is assigned to the member and placed at the position worked out below.
        /// </summary>
        int UpdateInternalForce(List<SyneLin.Common.WsDataRecord> addData, List<InternalForcesData> forces, Model2DGroup memberGroup, ref int lastForcesId)
        {
            //find start position
            IMember1DParam member1DParam = memberGroup.GetAttribute<IMember1DParam>();
            if (member1DParam == null)
                return -1;

            double startPosition = 0;
            InternalForcesPosType checkPositionType = InternalForcesPosType.IFPT_End;
            // Normal orientation uses position 0 and looks for an IFPT_End force. Reversed
            // orientation uses the member length and IFPT_Beginning. For example, a reversed
            // member of length 5 gives position 5.
            if (member1DParam.Orientation == OrientationType.OT_Reversed)
            {
                startPosition = member1DParam.Length;
                checkPositionType = InternalForcesPosType.IFPT_Beginning;
            }

            InternalForcesData memberForce = forces.Find(p => p.PositionType == checkPositionType);
            // Reused forces are moved onto this member and position in place and queued as a Set,
            // so their id stays in the case.
            if (memberForce != null)
            {
                memberForce.BeamId = memberGroup.OperationId;
                memberForce.AbsPosition = startPosition;
                addData.Add(new SyneLin.Common.WsDataRecord()
                {
                    Action = SyneLin.Common.WsDataRecordAction.Set,
                    Id = memberForce.Id,
                    Type = "drdIForces",
                    Value = memberForce
                });
                return memberForce.Id;
            }

            //add member int forces
            InternalForcesData intForcesData = new InternalForcesData()
            {
                Id = ++lastForcesId,
                BeamId = memberGroup.OperationId,
                AbsPosition = startPosition,
                PositionType = checkPositionType,
                CommandId = DRDesignCmdTypes.CreateInternalForceCommandGuid,
            };
            // No candidate of the wanted position type exists, so a new force is queued as an Add.
            // Its id comes from the shared counter.
            addData.Add(new SyneLin.Common.WsDataRecord()
            {
                Action = SyneLin.Common.WsDataRecordAction.Add,
                Id = intForcesData.Id,
                Type = "drdIForces",
                Value = intForcesData
            });
            return intForcesData.Id;
        }
    }
}
