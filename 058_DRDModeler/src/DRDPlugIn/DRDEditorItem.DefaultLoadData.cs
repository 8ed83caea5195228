/*
 * Fills newly created design items with starting values: stirrups, reinforcement around a device,
 * inclined bars, prestressing tendons, combinations, point, line and surface loads, dapped ends
 * and hangings. Each setter reads the current workspace data and picks the first matching rebar or
 * prestress material, the first master geometry of the wanted command type and the first member
 * data entry, then writes fixed defaults for the remaining fields. Point loads and hangings also
 * call GetMasterComponentUpperEdgeIndex. That method turns the master component's shape into an
 * edge index, an edge length and an edge orientation. Most setters do nothing when the item or the
 * workspace data is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;

using GALVENO;
using CI.Geometry3D;
using CI.Geometry2D;
using PointD = CI.Geometry3D.Vector3D;

using SyneLin.Controls;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Data;
using SyneLin.DRDesign.Integration;
using SyneLin.WsBase;
using SyneLin.WsLib;
using SyneLin.DRDesignPresenter;
using SyneLin.DRDesignFast;

using MDataCmdExtensions = SyneLin.DRDesign.MDataCmdExtensions;
using MDataCmdExtensionsWpf = SyneLin.DRDesignFast.MDataCmdExtensionsWpf;
using SyneLin.DRDesignDRModel2DClearSript;
using SyneLin.WsLibCssService;
using PrideZa.BlockEditorTcpService;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// DRDEditorItem - takes care of drdModel and for design event 
    /// </summary>
    public partial class DRDEditorItem : IScriptExecutionContext, IDRDEditorItem, IDRDEditorContext, IDisposable, IDRDesignDataRepository
    {
        #region private methods

        /// <summary>
        /// Links the stirrups to the first rebar material and the first 1D member. It takes end
        /// types from the first member data entry; with no member data, both end types keep their
        /// current values.
        /// </summary>
        private void SetDefaultGroupOfStirrupsData(GroupOfStirrupsData drdData)
        {
            if ((drdData != null) && (myWsData != null))
            {
                MaterialData materialData = myWsData.Materials.Values.FirstOrDefault(m => m.IdMprl.Type == MaterialType.REBAR);
                if (materialData != null)
                {
                    // Materials are referenced by "#" followed by their Id; with no rebar material
                    // the item keeps its current MaterialName.
                    drdData.MaterialName = "#" + materialData.Id;
                }

                // Picks the first geometry created by the 1D member command in dictionary
                // enumeration order; with none, the master path is set to an empty string rather
                // than left as is.
                GeomData geomData = myWsData.Geometry.Values.FirstOrDefault(g => g.CommandId.CompareTo(DRDesignCmdTypes.CreateMember1DCommandGuid) == 0);
                drdData.MasterComponentPath = geomData != null ? LibCmdTools.GetGeomObjectPath(this, geomData.Id) : string.Empty;
                MemberDataData memberDataData = (myWsData.MemberData != null) ? myWsData.MemberData.Values.FirstOrDefault() : null;
                if (memberDataData != null)
                {
                    // A plain Hook default is replaced by HookUnder135 for closed stirrups; any
                    // other member default end type is copied unchanged.
                    drdData.ClosedShapeEndsType = (memberDataData.DefaultStirrupEnd != StirrupEndType.Hook) ? memberDataData.DefaultStirrupEnd : StirrupEndType.HookUnder135;
                    // Open-shape end type depends only on the design code: EC gives LapSplice,
                    // AABR gives OverlappingBends, and any other code throws
                    // NotImplementedException, so a new code needs its own case here.
                    switch (myWsData.HeaderData.DesignCode)
                    {
                        case CodeType.EC:
                            drdData.OpenShapeEndsType = StirrupEndType.LapSplice;
                            break;
                        case CodeType.AABR:
                            drdData.OpenShapeEndsType = StirrupEndType.OverlappingBends;
                            break;
                        default:
                            throw new NotImplementedException("SetDefaultGroupOfStirrupsData");
                    }
                }
            }
        }

        /// <summary>
        /// Links the reinforcement to the first rebar material and the first fixing device, and
        /// takes the end type from the member's default longitudinal end. It then assigns fixed bar
        /// count, diameter, distances, part lengths and angle, with no rotation and no mirroring.
        /// </summary>
        private void SetDefaultReinfAroundDeviceData(ReinfAroundDeviceData drdData)
        {
            if ((drdData != null) && (myWsData != null))
            {
                MaterialData materialData = myWsData.Materials.Values.FirstOrDefault(m => m.IdMprl.Type == MaterialType.REBAR);
                if (materialData != null)
                {
                    drdData.MaterialName = "#" + materialData.Id;
                }

                // Unlike the stirrup setter, a missing fixing device leaves MasterDevicePath
                // untouched instead of clearing it.
                GeomData geomData = myWsData.Geometry.Values.FirstOrDefault(g => g.CommandId.CompareTo(DRDesignCmdTypes.CreateFixingDeviceCommandGuid) == 0);
                if (geomData != null)
                {
                    drdData.MasterDevicePath = LibCmdTools.GetGeomObjectPath(this, geomData.Id);
                }

                MemberDataData memberDataData = (myWsData.MemberData != null) ? myWsData.MemberData.Values.FirstOrDefault() : null;
                if (memberDataData != null)
                {
                    drdData.EndsType = memberDataData.DefaultLongReinfEnd;
                }

                drdData.Number = 2;
                drdData.Diameter = 0.01;
                drdData.DistanceFromDevice = 0.15;
                drdData.LengthBottomPart = 0.2;
                drdData.LengthInclinedParts = 0.2;
                drdData.LengthLegs = 0.3;
                drdData.AngleInclinedParts = 0.1;
                drdData.Rotation = 0;
                drdData.IsMirrored = false;
            }
        }

        /// <summary>
        /// Sets material, master point 1 and a U-shaped bar, then takes cover and both end types
        /// from the first member data entry, and finally derives the mandrel diameter.
        /// </summary>
        private void SetDefaultInclinedReinfBarDataData(InclinedReinfBarData drdData)
        {
            if ((drdData != null) && (myWsData != null))
            {
                MaterialData materialData = myWsData.Materials.Values.FirstOrDefault(m => m.IdMprl.Type == MaterialType.REBAR);
                if (materialData != null)
                {
                    drdData.MaterialName = "#" + materialData.Id;
                }
                drdData.MasterPoint = 1;
                drdData.BarType = InclinedReinfBarType.U;

                MemberDataData memberDataData = (myWsData.MemberData != null) ? myWsData.MemberData.Values.FirstOrDefault() : null;
                if (memberDataData != null)
                {
                    // A member cover of 0.001 or less counts as unset, and the bar keeps its
                    // existing Cover; for example a cover of 0.03 is copied, while 0.0005 is
                    // ignored.
                    drdData.Cover = (memberDataData.ConcreteCover > 0.001) ? memberDataData.ConcreteCover : drdData.Cover;
                    drdData.EndsTypeBeg = memberDataData.DefaultLongReinfEnd;
                    drdData.EndsTypeEnd = memberDataData.DefaultLongReinfEnd;
                }

                // The mandrel diameter is marked as not user-defined and computed last, so
                // material, cover and end types are already in place when
                // GetMinDiametermandrelBySetup runs.
                drdData.UserDiameterOfMandrel = false;
                drdData.DiameterOfMandrel = GetMinDiametermandrelBySetup(drdData);
            }
        }

        /// <summary>
        /// Sets the first prestress material, a default tendon line, the first load case whose
        /// calculation type is Prestress, and fixed defaults for the tendon and for both anchors.
        /// The begin and end anchors receive identical values.
        /// </summary>
        private void SetDefaultPrestressingTendonData(PrestressingTendonData drdData)
        {
            if ((drdData != null) && (myWsData != null))
            {
                //Prestressing A
                MaterialData materialData = myWsData.Materials.Values.FirstOrDefault(m => m.IdMprl.Type == MaterialType.PRESTRESS);
                if (materialData != null)
                {
                    drdData.MaterialName = "#" + materialData.Id;
                }

                // Looks for a 1D member first and falls back to the first wall or diaphragm.
                GeomData geomData = myWsData.Geometry.Values.FirstOrDefault(g => g.CommandId.CompareTo(DRDesignCmdTypes.CreateMember1DCommandGuid) == 0);
                if (geomData == null)
                {
                    geomData = myWsData.Geometry.Values.FirstOrDefault(g => ((g.CommandId.CompareTo(DRDesignCmdTypes.CreateWallCommandGuid) == 0) ||
                        (g.CommandId.CompareTo(DRDesignCmdTypes.CreateDiaphragmCommandGuid) == 0)));
                }

                // The default tendon line is a start point plus one line segment, from x=0 to x=1
                // at y=0, with 1e6 as the third argument of both.
                drdData.GeneralLine = new SyneLin.GeometricItems.Polyline(2);
                drdData.GeneralLine.Segments.Add(SyneLin.GeometricItems.Segment.StartPoint(0, 0, 1e6));
                drdData.GeneralLine.Segments.Add(SyneLin.GeometricItems.Segment.LineSegment(1, 0, 1e6));
                // Each load-case entry is converted to LoadCaseData through the library factory,
                // and the loop stops at the first whose CalcCaseType is Prestress; if none matches
                // or a conversion does not yield LoadCaseData, LoadCaseId keeps its current value.
                var loadCases = myWsData.Loads.Where(w => (w.Value.CommandId.CompareTo(DRDesignCmdTypes.CreateLoadCaseCommandGuid)) == 0);
                foreach (var loadKvp in loadCases)
                {
                    ILibDataItem libLoadCaseData = myOwner.LibDataFactory.CreateType(loadKvp.Value.CommandId);
                    LoadCaseData loadCase = libLoadCaseData.ToDRD(loadKvp.Value.Data) as LoadCaseData;
                    if ((loadCase != null) && (loadCase.CalcCaseType == CalcCaseType.Prestress))
                    {
                        drdData.LoadCaseId = loadKvp.Value.Id;
                        break;
                    }
                }

                drdData.Calculated = false;
                drdData.Number = 1;
                drdData.NumberOfStrandsInLayer = 1;
                drdData.PrestressingTendonType = PrestressingTendonType.Wire;
                // Both end stresses start at the same value, 1e9.
                drdData.BegPointSigma = 1e9;
                drdData.EndPointSigma = 1e9;
                drdData.BegAnchor.AnchorWidth = 0.2;
                drdData.BegAnchor.AnchorPLA = false;
                drdData.BegAnchor.AnchorDepth = 0.2;
                // Math.Atan(2.0) is the angle whose tangent is 2, about 1.107 radians or 63.4
                // degrees.
                drdData.BegAnchor.AnchorAngle = Math.Atan(2.0);
                // The anchor bar material is written as a literal name, not with the "#"+Id form
                // used for the main tendon material.
                drdData.BegAnchor.AnchorBarMaterialName = "B500 B";
                drdData.BegAnchor.AnchorBarDiameter = 0.02;
                drdData.BegAnchor.AnchorBarLayersDistance = 0.06;
                drdData.BegAnchor.AnchorNumOfBarsInLayer = 2;

                drdData.EndAnchor.AnchorWidth = 0.2;
                drdData.EndAnchor.AnchorPLA = false;
                drdData.EndAnchor.AnchorDepth = 0.2;
                drdData.EndAnchor.AnchorAngle = Math.Atan(2.0);
                drdData.EndAnchor.AnchorBarMaterialName = "B500 B";
                drdData.EndAnchor.AnchorBarDiameter = 0.02;
                drdData.EndAnchor.AnchorBarLayersDistance = 0.06;
                drdData.EndAnchor.AnchorNumOfBarsInLayer = 2;
            }
        }

        private void SetDefaultLoadCaseData(LoadCaseData drdData)
        {
            if (drdData != null)
            {
                var tmpWsData = myWsData;
            }
        }

        /// <summary>
        /// Builds a combination that checks ULS capacity and includes every load case with
        /// coefficient 1 and long-term ratio 1. For example, three load cases give a rule with
        /// three items, each with coefficient 1.
        /// </summary>
        private void SetDefaultCombinationData(CombinationData drdData)
        {
            if ((drdData != null) && (myWsData != null))
            {
                drdData.UlsCapacity = true;
                drdData.PredefinedCheckCombination = 0;
                // Only entries created by the load-case command are taken; with none, the rule is
                // created with count 0 and gets no items.
                List<CalcCaseData> loads = myWsData.Loads.Values.Where(g => g.CommandId.CompareTo(DRDesignCmdTypes.CreateLoadCaseCommandGuid) == 0).ToList();
                CombinationRule combinationRule = new CombinationRule(loads.Count);
                foreach (var load in loads)
                {
                    CombinationItem combinationItem = new CombinationItem();
                    combinationItem.CalcCaseId = load.Id;
                    combinationItem.Coefficient = 1;
                    combinationItem.LongTermRatio = 1;

                    combinationRule.AddItem(combinationItem);
                }

                drdData.CombinationRule = combinationRule;
            }
        }

        /// <summary>
        /// Sets a downward resultant of -10000 in global direction. It attaches the load to the
        /// first wall, diaphragm or 1D member, picks a master device by a fixed priority and
        /// selects the component's upper edge.
        /// </summary>
        private void SetDefaultPointLoadData(PointLoadData drdData)
        {
            if ((drdData != null) && (myWsData != null))
            {
                drdData.ResultantForce = -10000.0;
                drdData.DirectionType = DirectionType.Global;
                drdData.Angle = 0;
                // The first geometry of any of the three component commands in enumeration order
                // wins, whatever its type.
                GeomData componentGeomData = myWsData.Geometry.Values.FirstOrDefault(g => ((g.CommandId.CompareTo(DRDesignCmdTypes.CreateWallCommandGuid) == 0) ||
                    (g.CommandId.CompareTo(DRDesignCmdTypes.CreateDiaphragmCommandGuid) == 0) ||
                    (g.CommandId.CompareTo(DRDesignCmdTypes.CreateMember1DCommandGuid) == 0)));
                if (componentGeomData != null)
                {
                    drdData.MasterComponentPath = LibCmdTools.GetGeomObjectPath(this, componentGeomData.Id);
                    drdData.MasterPoint = 0;
                }
                GeomData bearingPlateGeomData = myWsData.Geometry.Values.FirstOrDefault(g => g.CommandId.CompareTo(DRDesignCmdTypes.CreateRectBearingPlateCommandGuid) == 0);

                GeomData liftAnchorGeomData = null;
                // Finds the first hanging whose IsSupport command parameter is the exact string
                // "False"; the ternary keeps the first match once it is set, so later hangings
                // never replace it.
                foreach (var geomData in myWsData.Geometry.Values.Where(g => g.CommandId.CompareTo(DRDesignCmdTypes.CreateHangingCommandGuid) == 0))
                {
                    var isSupportParam = GetCommandParam(DRDesignCmdTypes.CreateHangingCommandGuid, new IntParam() { Value = geomData.Id }, new StringParam() { Value = "IsSupport" });
                    liftAnchorGeomData = (liftAnchorGeomData == null) && (isSupportParam != null) && !string.IsNullOrEmpty(isSupportParam.Value) &&
                        isSupportParam.Value.Equals("False") ? geomData : liftAnchorGeomData;
                }
                GeomData fixingDeviceGeomData = null;
                // Same first-match rule as for hangings, applied to fixing devices that are not
                // supports.
                foreach (var geomData in myWsData.Geometry.Values.Where(g => g.CommandId.CompareTo(DRDesignCmdTypes.CreateFixingDeviceCommandGuid) == 0))
                {
                    var isSupportParam = GetCommandParam(DRDesignCmdTypes.CreateFixingDeviceCommandGuid, new IntParam() { Value = geomData.Id }, new StringParam() { Value = "IsSupport" });
                    fixingDeviceGeomData = (fixingDeviceGeomData == null) && (isSupportParam != null) && !string.IsNullOrEmpty(isSupportParam.Value) &&
                        isSupportParam.Value.Equals("False") ? geomData : fixingDeviceGeomData;
                }

                GeomData partLoadGeomData = myWsData.Geometry.Values.FirstOrDefault(g => g.CommandId.CompareTo(DRDesignCmdTypes.CreatePartiallyLoadedAreaCommandGuid) == 0);
                // Device priority is bearing plate, then non-support lift anchor, then non-support
                // fixing device, then partially loaded area; with none, MasterDevicePath is left
                // unchanged.
                if (bearingPlateGeomData != null)
                {
                    drdData.MasterDevicePath = LibCmdTools.GetGeomObjectPath(this, bearingPlateGeomData.Id);
                }
                else if (liftAnchorGeomData != null)
                {
                    drdData.MasterDevicePath = LibCmdTools.GetGeomObjectPath(this, liftAnchorGeomData.Id);
                }
                else if (fixingDeviceGeomData != null)
                {
                    drdData.MasterDevicePath = LibCmdTools.GetGeomObjectPath(this, fixingDeviceGeomData.Id);
                }
                else if (partLoadGeomData != null)
                {
                    drdData.MasterDevicePath = LibCmdTools.GetGeomObjectPath(this, partLoadGeomData.Id);
                }

                drdData.EccOnBearingPlate = 0.0;

                // MasterPoint is reset to 0 here even when no component was found above.
                drdData.MasterPoint = 0;
                bool upperEdge = true;
                double loadEdgeLength;
                EdgeOrientationType edgeTypeFromLeft;
                // The edge length and orientation outputs are not used here; only a non-negative
                // index changes MasterEdge, so -1 (no component or unrecognised shape) leaves the
                // edge as it was.
                int edgeIndex = (componentGeomData != null) ? GetMasterComponentUpperEdgeIndex(componentGeomData, upperEdge, out loadEdgeLength, out edgeTypeFromLeft) : -1;
                if (edgeIndex >= 0)
                {
                    drdData.MasterEdge = edgeIndex;
                }
            }
        }

        /// <summary>
        /// Sets fixed line-load defaults: the resultant written as the string "-10000", global
        /// direction, parallel line position, master edge 2, master point 0 and no edge position.
        /// It does not look at the workspace geometry.
        /// </summary>
        private void SetDefaultLineLoadData(LineLoadData drdData)
        {
            if ((drdData != null) && (myWsData != null))
            {
                drdData.ResultantForces = "-10000";
                drdData.DirectionType = DirectionType.Global;
                drdData.Angle = 0;
                drdData.TypeLinePosition = TypeLinePosition.Parallel;
                drdData.MasterEdge = 2;
                drdData.MasterPoint = 0;

                drdData.TypeEdgePosition = TypeEdgePosition.None;
            }
        }

        /// <summary>
        /// Sets only the resultant, the global direction and a zero angle; the other surface-load
        /// fields keep their values.
        /// </summary>
        private void SetDefaultSurfaceLoadData(SurfaceLoadData drdData)
        {
            if ((drdData != null) && (myWsData != null))
            {
                drdData.ResultantForce = -10000.0;
                drdData.DirectionType = DirectionType.Global;
                drdData.Angle = 0;
            }
        }

        /// <summary>
        /// Starts the dapped end with width and height 0.5, no haunch and a zero offset. It then
        /// attaches it to the end point of the first wall, diaphragm or 1D member, and for a 1D
        /// member sizes it from the member length and cross-section height.
        /// </summary>
        private void SetDefaultDappedEndData(DappedEndData drdData)
        {
            if ((drdData != null) && (myWsData != null))
            {
                drdData.Width = 0.5;
                drdData.Height = 0.5;
                drdData.HaunchType = DappedEndHaunchType.None;
                drdData.Haunch = 0.0;
                drdData.Offset = new CI.Geometry3D.Vector3D();

                GeomData masterComponentGeomData = myWsData.Geometry.Values.FirstOrDefault(g => ((g.CommandId.CompareTo(DRDesignCmdTypes.CreateWallCommandGuid) == 0) ||
                    (g.CommandId.CompareTo(DRDesignCmdTypes.CreateDiaphragmCommandGuid) == 0) ||
                    (g.CommandId.CompareTo(DRDesignCmdTypes.CreateMember1DCommandGuid) == 0)));
                if (masterComponentGeomData != null)
                {
                    drdData.MasterComponentPath = LibCmdTools.GetGeomObjectPath(this, masterComponentGeomData.Id);
                    drdData.MasterPoint = 1; //End

                    // The component data is always converted with the 1D member factory; for a
                    // wall or diaphragm the cast yields null and the 0.5 defaults remain.
                    Member1DData member1dData = myOwner.LibDataFactory.CreateType(DRDesignCmdTypes.CreateMember1DCommandGuid).ToDRD(masterComponentGeomData.Data) as Member1DData;
                    if (member1dData != null)
                    {
                        // Width is a fifth of the member length rounded to one decimal, at least
                        // 0.1; a 6.0 length gives round(12)/10 = 1.2, and 0.2 gives 0.04, rounded
                        // to 0, raised to 0.1. Math.Round rounds midpoints to even by default.
                        drdData.Width = Math.Max(0.1, Math.Round(member1dData.Length / 5 * 10, 0) / 10);
                        double defaultHeight = drdData.Width;
                        if (this.DRDesignModel2D != null)
                        {
                            SyneLin.DRDesign.Member1DAttribute member1DAttribute = DRDesignModel2D.Member.GetMember1DAttributeByOperationId(masterComponentGeomData.Id);
                            if ((member1DAttribute != null) && (member1DAttribute.UnionShape != null) && !member1DAttribute.UnionShape.Outline.Bounds.IsEmpty)
                            {
                                // Height is the smaller of the width and a third of the member
                                // outline height rounded to one decimal; with outline height 0.9
                                // and width 1.2, height is 0.3. Without the 2D model or a
                                // non-empty outline, height equals width.
                                defaultHeight = Math.Min(defaultHeight, Math.Round(member1DAttribute.UnionShape.Outline.Bounds.Height / 3 * 10, 0) / 10);
                            }
                        }
                        drdData.Height = defaultHeight;
                    }
                }
            }
        }

        /// <summary>
        /// Sets material and master component, puts the hanging at the middle of the chosen edge,
        /// then assigns fixed geometry defaults and the PERFO anchor type, and finally derives the
        /// mandrel diameter.
        /// </summary>
        private void SetDefaultHangingData(HangingData drdData, StringParam commandName)
        {
            if ((drdData != null) && (myWsData != null))
            {
                MaterialData materialData = myWsData.Materials.Values.FirstOrDefault(m => m.IdMprl.Type == MaterialType.REBAR);
                if (materialData != null)
                {
                    drdData.MaterialName = "#" + materialData.Id;
                }

                GeomData componentGeomData = myWsData.Geometry.Values.FirstOrDefault(g => ((g.CommandId.CompareTo(DRDesignCmdTypes.CreateWallCommandGuid) == 0) ||
                    (g.CommandId.CompareTo(DRDesignCmdTypes.CreateDiaphragmCommandGuid) == 0) ||
                    (g.CommandId.CompareTo(DRDesignCmdTypes.CreateMember1DCommandGuid) == 0)));
                if (componentGeomData != null)
                {
                    drdData.MasterComponentPath = LibCmdTools.GetGeomObjectPath(this, componentGeomData.Id);
                    ILibDataItem libGeomItemData = myOwner.LibDataFactory.CreateType(componentGeomData.CommandId);

                    EdgeOrientationType edgeTypeFromLeft = EdgeOrientationType.Left;
                    double lenghtEdge;
                    // The upper edge is used unless the command name contains "Load"; a null
                    // command name counts as upper.
                    bool upperEdge = (commandName == null) || !commandName.Value.Contains("Load");
                    int edgeIndex = GetMasterComponentUpperEdgeIndex(componentGeomData, upperEdge, out lenghtEdge, out edgeTypeFromLeft);
                    if (edgeIndex >= 0)
                    {
                        drdData.MasterEdge = edgeIndex;
                        drdData.EdgePositionType = edgeTypeFromLeft;
                        // The position is half the edge length returned with the index; for
                        // example a rectangular wall of width 3.0 gives edge 2, orientation Right
                        // and position 1.5.
                        drdData.PositionOnEdge = lenghtEdge / 2;
                    }
                }

                drdData.IsSupport = true;
                drdData.LengthUp = 0.2;      // b
                drdData.LengthDown = 0.8;    // d
                drdData.LengthLegs = 0.5;    // y
                drdData.Angle = 0.52;        // alfa
                drdData.Radius = 0.05;       // r - 50/200
                drdData.Diameter = 0.02;      // phi - 20/200
                drdData.AnchorType = LiftingAnchorType.PERFO;
                drdData.PointSupportRotation = 0; // gamma
                drdData.UserDiameterOfMandrel = false;
                // Computed after all other fields are assigned, so the diameter, radius and
                // material set above are in place when GetMinDiametermandrelBySetup runs.
                drdData.DiameterOfMandrel = GetMinDiametermandrelBySetup(drdData);
            }
        }

        /// <summary>
        /// Returns the edge index of the component's upper or lower edge, with its length and the
        /// side it is measured from, or -1 when the component type or data is not recognised.
        /// Walls, diaphragms and 1D members each use their own rule, and the outputs stay NaN and
        /// Left when -1 is returned.
        /// </summary>
        private int GetMasterComponentUpperEdgeIndex(GeomData masterComp, bool upperEdge, out double edgeLength, out EdgeOrientationType edgeTypeFromLeft)
        {
            edgeLength = double.NaN;
            edgeTypeFromLeft = EdgeOrientationType.Left;
            ILibDataItem libGeomItemData = myOwner.LibDataFactory.CreateType(masterComp.CommandId);
            // Rectangular walls use edge 2 for upper and 0 for lower, measured from the right for
            // upper; the edge length is the wall width.
            if (masterComp.CommandId.CompareTo(DRDesignCmdTypes.CreateWallCommandGuid) == 0)
            {
                WallData wallData = libGeomItemData.ToDRD(masterComp.Data) as WallData;
                if (wallData != null)
                {
                    if (wallData.ShapeCode == ShapeType.RECT_SHAPE)
                    {
                        edgeTypeFromLeft = upperEdge ? EdgeOrientationType.Right : EdgeOrientationType.Left;
                        edgeLength = wallData.Width;
                        return upperEdge ? 2 : 0;
                    }
                    else if (wallData.ShapeCode == ShapeType.POLY_SHAPE)
                    {
                        if ((wallData.GeneralShape != null) && (wallData.GeneralShape.Segments.Count > 0))
                        {
                            //Poly
                            PolyLine2D poly2D = SyneLin.GeometricItems.Geometry2DConvertor.Convert(wallData.GeneralShape);
                            if (poly2D != null && (poly2D.Segments.Count > 0))
                            {
                                //outer polyline direction is countrelockwise
                                ISegment2D upperSegment = upperEdge ? poly2D.Segments.LastOrDefault(s => ((CI.Geometry2D.Circle2Arc2P)s).Counterclockwise) : //outer
                                    poly2D.Segments.LastOrDefault(s => ((CI.Geometry2D.Circle2Arc2P)s).Clockwise);                 //inner
                                if (upperSegment != null)
                                {
                                    int segIndex = poly2D.Segments.IndexOf(upperSegment);
                                    // A segment's start is the previous segment's end point, or
                                    // the polyline start for the first segment, and GetLength
                                    // needs it to measure that segment.
                                    System.Windows.Point startPoint = ((segIndex == 0) ? poly2D.StartPoint : poly2D.Segments[segIndex - 1].EndPoint);
                                    edgeLength = upperSegment.GetLength(ref startPoint);
                                    edgeTypeFromLeft = EdgeOrientationType.Left;
                                    return segIndex;
                                }
                            }
                        }
                    }
                    else throw new NotImplementedException("SetDefaultHangingData");
                }
            }
            else if (masterComp.CommandId.CompareTo(DRDesignCmdTypes.CreateDiaphragmCommandGuid) == 0)
            {
                DiaphragmData diaphData = libGeomItemData.ToDRD(masterComp.Data) as DiaphragmData;
                if (diaphData != null)
                {
                    if (diaphData.ShapeCode == ShapeType.I_SHAPE)
                    {
                        edgeTypeFromLeft = upperEdge ? EdgeOrientationType.Right : EdgeOrientationType.Left;
                        edgeLength = diaphData.Width;
                        if (upperEdge)
                        {
                            int index = 4;
                            if (diaphData.Bw.IsGreater(0) && diaphData.H1.IsGreater(0))
                            {
                                index += 4;
                            }
                            if (diaphData.Bu3.IsGreater(0))
                            {
                                edgeLength -= diaphData.Bu3;
                            }
                            if (diaphData.Bu2.IsGreater(0))
                            {
                                index += 1;
                                edgeLength -= diaphData.Bu2;
                            }
                            if (diaphData.Bu1.IsGreater(0))
                            {
                                edgeLength -= diaphData.Bu1;
                            }
                            return index;
                        }
                        else
                        {
                            // The lower edge is always index 0, with length Bl, or Bw when both Bw
                            // and H1 are positive.
                            edgeLength = diaphData.Bl;
                            if (diaphData.Bw.IsGreater(0) && diaphData.H1.IsGreater(0))
                            {
                                edgeLength = diaphData.Bw;
                            }
                            return 0;
                        }
                    }
                    else if (diaphData.ShapeCode == ShapeType.C_SHAPE)
                    {
                        // For a C shape, the upper index starts at 4, gains 2 when Bw is positive,
                        // a further 2 only if H1 is also positive, and 1 when Bu is positive; Bw,
                        // H1 and Bu all positive give 9, and Bw alone gives 6. The length stays
                        // the full width, and the lower edge is index 0.
                        edgeTypeFromLeft = upperEdge ? EdgeOrientationType.Right : EdgeOrientationType.Left;
                        edgeLength = diaphData.Width;
                        if (upperEdge)
                        {
                            int index = 4;
                            if (diaphData.Bw.IsGreater(0))
                            {
                                index += 2;
                                if (diaphData.H1.IsGreater(0))
                                {
                                    index += 2;
                                }
                            }

                            if (diaphData.Bu.IsGreater(0))
                            {
                                index += 1;
                            }
                            return index;
                        }
                        else return 0;
                    }
                    else if (diaphData.ShapeCode == ShapeType.POLY_SHAPE)
                    {
                        // Polygon diaphragms use the same last-arc rule as polygon walls.
                        if ((diaphData.GeneralShape != null) && (diaphData.GeneralShape.Segments.Count > 0))
                        {
                            //Poly
                            PolyLine2D poly2D = SyneLin.GeometricItems.Geometry2DConvertor.Convert(diaphData.GeneralShape);
                            if (poly2D != null && (poly2D.Segments.Count > 0))
                            {
                                //outer polyline direction is countrelockwise
                                ISegment2D upperSegment = upperEdge ? poly2D.Segments.LastOrDefault(s => ((CI.Geometry2D.Circle2Arc2P)s).Counterclockwise) : //outer
                                    poly2D.Segments.LastOrDefault(s => ((CI.Geometry2D.Circle2Arc2P)s).Clockwise);                 //inner
                                if (upperSegment != null)
                                {
                                    int segIndex = poly2D.Segments.IndexOf(upperSegment);
                                    System.Windows.Point startPoint = ((segIndex == 0) ? poly2D.StartPoint : poly2D.Segments[segIndex - 1].EndPoint);
                                    edgeLength = upperSegment.GetLength(ref startPoint);
                                    edgeTypeFromLeft = EdgeOrientationType.Left;
                                    return segIndex;
                                }
                            }
                        }
                    }
                    else throw new NotImplementedException("SetDefaultHangingData");
                }
            }
            else if (masterComp.CommandId.CompareTo(DRDesignCmdTypes.CreateMember1DCommandGuid) == 0)
            {
                // A 1D member uses edge 2 for upper and 0 for lower, with the member length as the
                // edge length, always measured from the left.
                Member1DData member1dData = libGeomItemData.ToDRD(masterComp.Data) as Member1DData;
                if (member1dData != null)
                {
                    edgeTypeFromLeft = EdgeOrientationType.Left;    // highest point of the left cross-section edge
                    edgeLength = member1dData.Length;
                    return upperEdge ? 2 : 0;
                }
            }
            return -1;
        }
        #endregion

    }
}
