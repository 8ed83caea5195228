/*
 * Handles the reinforcement side of the editor item in three ways: it reads equilibrium forces for
 * a calculation case, corrects reinforcement records written to the workspace data, and builds 2D
 * scenes for reinforcement and optimization results. Correction works on the records in two
 * passes, Create records first and Update records second. For each record, a lib item from
 * myOwner.LibDataFactory converts the stored data into typed data, the code edits master paths,
 * bar types, master points and mandrel diameters, and UpdateLibItemData writes the result back
 * into the same record. Minimum mandrel diameters come from the design setup and are NaN when no
 * setup exists. ReinforcementsScene stores its legend in myLegendScene, and
 * DesignReinforcementLegend returns it later, so the legend always belongs to the last
 * ReinforcementsScene call.
 */
using CI.SceneDrw2D;
using GALVENO.Services.Setup;
using SyneLin.Common;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Data;
using SyneLin.DRDesignCalculator.AnalysisModelCreator;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesignPresenter;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace DRDModeler.DRDPlugIn
{
    public partial class DRDEditorItem : SyneLin.DRDesignDRModel2DClearSript.IScriptExecutionContext, IDRDEditorItem, IDisposable, IDRDEditorContext, IDRDesignDataRepository
    {
        #region public API

        /// <summary>
        /// Builds one InternalForcesData for each member internal force that carries an equilibrium
        /// force. Each forces-map entry with a positive Id is matched against the model's
        /// nonconformities by DataObjectUniqueId. The method returns null rather than an empty list
        /// when nothing matches, including when the model, its cases or the case itself is missing,
        /// so callers must test for null.
        /// </summary>
        public List<InternalForcesData> GetEquilibriumForce(int calcCaseId)
        {
            var listInternalForcesData = new List<InternalForcesData>();

            // The null-conditional chain turns a missing model, case list or case into a null
            // forcesMaps, which falls straight through to the null return.
            var drCalcCase = DRDesignModel2D?.Cases?.FirstOrDefault(c => c.CalcCaseId == calcCaseId);
            var forcesMaps = drCalcCase?.GetAttributesOfType<ForcesMap>();
            if (forcesMaps != null && forcesMaps.Any())
            {
                foreach (var forcesMap in forcesMaps)
                {
                    // Entries with an Id of zero or less are skipped and never looked up among the
                    // nonconformities.
                    foreach (var item in forcesMap.Where(c => c.Id > 0))
                    {
                        // DRDesignModel2D is used without a null check here because this point is
                        // reached only when a case was found through it. Only the first
                        // nonconformity with a matching id is used, and the search is linear for
                        // every entry.
                        var nonconformity = DRDesignModel2D.Nonconformities.Nonconformities
                            .FirstOrDefault(nc => nc.DataObjectUniqueId == item.Id);
                        // The pattern match rejects both a missing nonconformity and any data
                        // object that is not a member internal force.
                        if (nonconformity?.DataObject is MemberInternalForce memberIntForce)
                        {
                            var equilibriumForce = memberIntForce.EquilibriumForce;
                            if (equilibriumForce != null)
                            {
                                // The solver's Qz is copied into Vz, while N and My keep their
                                // names.
                                listInternalForcesData.Add(new InternalForcesData
                                {
                                    BeamId = memberIntForce.Member,
                                    AbsPosition = memberIntForce.Position,
                                    PositionType = memberIntForce.PositionType,
                                    N = equilibriumForce.N,
                                    Vz = equilibriumForce.Qz,
                                    My = equilibriumForce.My
                                });
                            }
                        }
                    }
                }
            }

            // For example, a case whose maps hold entries without equilibrium forces yields null,
            // not an empty list.
            return listInternalForcesData.Count > 0 ? listInternalForcesData : null;
        }

        /// <summary>
        /// Runs the same lookup as GetEquilibriumForce but returns only the first match, in map
        /// order and then entry order, or null when there is none.
        /// </summary>
        public InternalForcesData GetEquilibriumForceFrameJoint(int calcCaseId)
        {
            var drCalcCase = DRDesignModel2D?.Cases?.FirstOrDefault(c => c.CalcCaseId == calcCaseId);
            var forcesMaps = drCalcCase?.GetAttributesOfType<ForcesMap>();
            if (forcesMaps != null && forcesMaps.Any())
            {
                foreach (var forcesMap in forcesMaps)
                {
                    foreach (var item in forcesMap.Where(c => c.Id > 0))
                    {
                        var nonconformity = DRDesignModel2D.Nonconformities.Nonconformities
                            .FirstOrDefault(nc => nc.DataObjectUniqueId == item.Id);
                        if (nonconformity?.DataObject is MemberInternalForce memberIntForce)
                        {
                            var equilibriumForce = memberIntForce.EquilibriumForce;
                            if (equilibriumForce != null)
                            {
                                return new InternalForcesData
                                {
                                    BeamId = memberIntForce.Member,
                                    AbsPosition = memberIntForce.Position,
                                    PositionType = memberIntForce.PositionType,
                                    N = equilibriumForce.N,
                                    Vz = equilibriumForce.Qz,
                                    My = equilibriumForce.My
                                };
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Ignores its path, write type and records and always regenerates the whole design model.
        /// </summary>
        private void WriteData_Design(string p, WsDataRecorder_WriteType type, List<WsDataRecord> data)
        {
            FullRegenerateDRDesign();
        }

        /// <summary>
        /// Applies the correction named by idCorrect to the written records.
        /// "UpdateMandrelDiameter" short-circuits to a bulk update over addData and returns its
        /// result. Any other value runs the Create pass and then the Update pass over data and
        /// returns null.
        /// </summary>
        private string WriteCorrectData_Reinforcement(string idCorrect, List<WsDataRecord> data,
    List<WsDataRecord> addData)
        {
            // The empty check has to come before Equals because Equals is called on the idCorrect
            // instance itself.
            if (!string.IsNullOrEmpty(idCorrect) && idCorrect.Equals("UpdateMandrelDiameter"))
            {
                return UpdateMandrelDiameterAllReinforcement(addData);
            }

            // Create pass: only around-opening reinforcement and inclined bars are changed, and
            // only for the matching idCorrect values. All other created records pass through
            // untouched.
            foreach (var itemDato in data.Where(i => i.Action == WsDataRecordAction.Create))
            {
                if (itemDato.Value is ReinforData reinforData)
                {
                    if (reinforData.CommandId.CompareTo(DRDesignCmdTypes.CreateReinfAroundOpeningCommandGuid) == 0)
                    {
                        if (!string.IsNullOrEmpty(idCorrect) && (idCorrect.Equals("Add-ReinfAroundOpening") ||
                                                              idCorrect.Equals("Add-ReinfCageAroundDevice")))
                        {
                            // The lib item converts the stored record into typed data. After
                            // editing, the same lib item writes that data back into
                            // reinforData.Data.
                            var libItem = myOwner.LibDataFactory.CreateType(reinforData.CommandId);
                            var libRData = libItem.ToDRD(reinforData.Data, null) as ReinfAroundOpeningData;
                            if (idCorrect.Equals("Add-ReinfAroundOpening"))
                            {
                                // When no master opening is set, the first opening geometry in
                                // workspace order is attached. If the workspace has no opening,
                                // the path stays empty. The device path is cleared either way, so
                                // the reinforcement depends on an opening only.
                                if (string.IsNullOrEmpty(libRData.MasterComponentPath))
                                {
                                    var rectOpeningGData =
                                        myWsData.Geometry.Values.FirstOrDefault(g =>
                                            g.CommandId.CompareTo(DRDesignCmdTypes.CreateOpeningCommandGuid) == 0);
                                    if (rectOpeningGData != null)
                                    {
                                        libRData.MasterComponentPath =
                                            LibCmdTools.GetGeomObjectPath(this, rectOpeningGData.Id);
                                    }
                                }

                                libRData.MasterDevicePath = null;
                                libItem.UpdateLibItemData(reinforData.Data, libRData, null);
                            }
                            else if (idCorrect.Equals("Add-ReinfCageAroundDevice"))
                            {
                                // The device case acts only when no master device is set. It then
                                // attaches the first fixing device if one exists, clears the
                                // component path and writes the data back. A record that already
                                // has a device path is left unwritten.
                                if (string.IsNullOrEmpty(libRData.MasterDevicePath))
                                {
                                    var deviceData = myWsData.Geometry.Values.FirstOrDefault(g =>
                                        g.CommandId.CompareTo(DRDesignCmdTypes.CreateFixingDeviceCommandGuid) == 0);
                                    if (deviceData != null)
                                    {
                                        libRData.MasterDevicePath = LibCmdTools.GetGeomObjectPath(this, deviceData.Id);
                                    }

                                    libRData.MasterComponentPath = null;
                                    libItem.UpdateLibItemData(reinforData.Data, libRData, null);
                                }
                            }
                            else
                            {
                                throw new NotImplementedException("WriteCorrectData_Reinforcement");
                            }
                        }
                    }
                    else if (reinforData.CommandId.CompareTo(DRDesignCmdTypes.CreateInclinedReinfBarCommandGuid) == 0)
                    {
                        // Inclined bars are corrected only for the bent-up and plain add
                        // identifiers. Any other non-empty idCorrect reaches the exception below.
                        if (!string.IsNullOrEmpty(idCorrect))
                        {
                            if (idCorrect.Equals("Add-InclinedReinfBarBentUp") ||
                                idCorrect.Equals("Add-InclinedReinfBar"))
                            {
                                var libItem = myOwner.LibDataFactory.CreateType(reinforData.CommandId);
                                var libRData = libItem.ToDRD(reinforData.Data, null) as InclinedReinfBarData;
                                if (idCorrect.Equals("Add-InclinedReinfBarBentUp"))
                                {
                                    // A bent-up bar without a master gets the first 1D member and
                                    // loses its dapped-end and opening paths. Its bar type is then
                                    // forced to BentUpMember whether or not a member was found.
                                    if (string.IsNullOrEmpty(libRData.MasterComponentPath))
                                    {
                                        var member1DData = myWsData.Geometry.Values.FirstOrDefault(g =>
                                            g.CommandId.CompareTo(DRDesignCmdTypes.CreateMember1DCommandGuid) == 0);
                                        if (member1DData != null)
                                        {
                                            libRData.MasterComponentPath =
                                                LibCmdTools.GetGeomObjectPath(this, member1DData.Id);
                                            libRData.MasterDappedEndPath = null;
                                            libRData.MasterOpeningPath = null;
                                        }
                                    }

                                    libRData.BarType = InclinedReinfBarType.BentUpMember;
                                    libItem.UpdateLibItemData(reinforData.Data, libRData, null);
                                }
                                else if (idCorrect.Equals("Add-InclinedReinfBar"))
                                {
                                    // The master is chosen again when the bar was bent-up, because
                                    // its master is a member, or when it has no master at all. The
                                    // priority is an opening accepted by
                                    // GetRectOpeningDappedEndGeomData, then a dapped end, then the
                                    // first wall, diaphragm or 1D member. The chosen path is set
                                    // and the other two are cleared.
                                    if (libRData.BarType == InclinedReinfBarType.BentUpMember
                                        || (string.IsNullOrEmpty(libRData.MasterDappedEndPath) &&
                                            string.IsNullOrEmpty(libRData.MasterOpeningPath) &&
                                            string.IsNullOrEmpty(libRData.MasterComponentPath))) 
                                    {
                                        var rectOpeningGData = GetRectOpeningDappedEndGeomData(myWsData);
                                        var dappedEndData = myWsData.Geometry.Values.FirstOrDefault(g =>
                                            g.CommandId.CompareTo(DRDesignCmdTypes.CreateDappedEndCommandGuid) == 0);
                                        var member1DData = myWsData.Geometry.Values.FirstOrDefault(w =>
                                            (w.CommandId.CompareTo(DRDesignCmdTypes.CreateWallCommandGuid) == 0 ||
                                            w.CommandId.CompareTo(DRDesignCmdTypes.CreateDiaphragmCommandGuid) == 0 ||
                                            w.CommandId.CompareTo(DRDesignCmdTypes.CreateMember1DCommandGuid) == 0));
                                        if (rectOpeningGData != null)
                                        {
                                            libRData.MasterOpeningPath =
                                                LibCmdTools.GetGeomObjectPath(this, rectOpeningGData.Id);

                                            libRData.MasterComponentPath = null;
                                            libRData.MasterDappedEndPath = null;
                                        }
                                        else if (dappedEndData != null)
                                        {
                                            libRData.MasterDappedEndPath =
                                                LibCmdTools.GetGeomObjectPath(this, dappedEndData.Id);

                                            libRData.MasterComponentPath = null;
                                            libRData.MasterOpeningPath = null;
                                        }
                                        else if (member1DData != null)
                                        {
                                            libRData.MasterDappedEndPath = null;

                                            libRData.MasterComponentPath =
                                                LibCmdTools.GetGeomObjectPath(this, member1DData.Id);

                                            libRData.MasterOpeningPath = null;

                                            // For a member master, MasterPoint becomes the first
                                            // concave vertex index reported for the model. When no
                                            // concave vertices exist, MasterPoint keeps its
                                            // previous value.
                                            var concaveIndexes = InclinedReinfBarLibCmd.GetConcaverVertexes(DRDesignModel2D);
                                            if (concaveIndexes != null && concaveIndexes.Count > 0)
                                            {
                                                libRData.MasterPoint = concaveIndexes.FirstOrDefault();
                                            }
                                        }
                                    }

                                    // A bar added through this correction leaves the bent-up type
                                    // and becomes Standard. Corner and other types keep their
                                    // type.
                                    if (libRData.BarType == InclinedReinfBarType.BentUpMember)
                                    {
                                        libRData.BarType = InclinedReinfBarType.Standard;
                                    }

                                    libItem.UpdateLibItemData(reinforData.Data, libRData, null);
                                }
                                else
                                {
                                    throw new NotImplementedException("WriteCorrectData_Reinforcement");
                                }
                            }
                        }
                    }
                }
            }

            // Update pass: inclined bars get their master point checked against the current
            // geometry and their mandrel diameter refreshed. Other reinforcement goes through
            // UpdateMandrelDiameter and is written back only when that call returns a non-null
            // result.
            foreach (var itemDato in data.Where(i => i.Action == WsDataRecordAction.Update))
            {
                if (itemDato.Value is ReinforData reinforData)
                {
                    if (reinforData.CommandId.CompareTo(DRDesignCmdTypes.CreateInclinedReinfBarCommandGuid) == 0)
                    {
                        var libItem = myOwner.LibDataFactory.CreateType(reinforData.CommandId);
                        var libRData = libItem.ToDRD(reinforData.Data, null) as InclinedReinfBarData;
                        if (libRData != null)
                        {
                            // update stays true when the mandrel diameter still has to be checked
                            // at the end. Branches that reset the master point already recompute
                            // the diameter and write the data, so they clear the flag to avoid a
                            // second write.
                            var update = true;
                            if (libRData.BarType == InclinedReinfBarType.Corner
                                || libRData.BarType == InclinedReinfBarType.Standard)
                            {
                                var concaveIndexes = InclinedReinfBarLibCmd.GetConcaverVertexes(DRDesignModel2D);
                                // With a member master, a MasterPoint that is no longer a concave
                                // vertex index is reset to the first one. For example, with
                                // indexes {3, 7} a MasterPoint of 5 becomes 3, while 7 is kept and
                                // nothing is written.
                                if (!string.IsNullOrEmpty(libRData.MasterComponentPath) &&
                                    concaveIndexes != null && concaveIndexes.Count > 0)
                                {
                                    if (!concaveIndexes.Contains(libRData.MasterPoint))
                                    {
                                        libRData.MasterPoint = concaveIndexes.FirstOrDefault();
                                        update = false;
                                        var minDiam =
                                            GetMinDiametermandrelBySetup((DRDesignCmdData) libRData);
                                        // The diameter is replaced only when the user has not
                                        // fixed it and the setup minimum differs from it by more
                                        // than 1e-10.
                                        if (!libRData.UserDiameterOfMandrel && !GALVENO.Extension.IsEqual(minDiam, libRData.DiameterOfMandrel, 1e-10))
                                        {
                                            libRData.DiameterOfMandrel = minDiam;
                                        }

                                        libItem.UpdateLibItemData(reinforData.Data, libRData, null);
                                    }
                                }
                                else if (!string.IsNullOrEmpty(libRData.MasterOpeningPath))
                                {
                                    // With an opening master, the operation id is parsed from the
                                    // path and the opening's polyline segment count bounds
                                    // MasterPoint. For example, with 4 segments a MasterPoint of 6
                                    // is reset to 1, while values up to 4 are kept.
                                    var id =
                                        DRDesignTemplatesTools.ParseOpeningOperationId(libRData.MasterOpeningPath);
                                    var iOpen = DRDesignModel2D.OpeningByOperationId(id);
                                    var segC = Member2DHelper.GetOpeningPolyline(DRDesignModel2D, iOpen).Segments
                                        .Count;
                                    if (libRData.MasterPoint > segC)
                                    {
                                        libRData.MasterPoint = 1;
                                        update = false;
                                        var minDiam =
                                            GetMinDiametermandrelBySetup((DRDesignCmdData)libRData);
                                        if (!libRData.UserDiameterOfMandrel && !GALVENO.Extension.IsEqual(minDiam, libRData.DiameterOfMandrel, 1e-10))
                                        {
                                            libRData.DiameterOfMandrel = minDiam;
                                        }

                                        libItem.UpdateLibItemData(reinforData.Data, libRData, null);
                                    }
                                }
                            }

                            // No master point was reset, so the data is written back only when the
                            // mandrel diameter actually changes.
                            if (update)
                            {
                                var minDiam =
                                    GetMinDiametermandrelBySetup((DRDesignCmdData)libRData);
                                if (!libRData.UserDiameterOfMandrel && !GALVENO.Extension.IsEqual(minDiam, libRData.DiameterOfMandrel, 1e-10))
                                {
                                    libRData.DiameterOfMandrel = minDiam;
                                    libItem.UpdateLibItemData(reinforData.Data, libRData, null);
                                }
                            }
                        }
                    }
                    else
                    {
                        // All other reinforcement types are handed to UpdateMandrelDiameter, and a
                        // lib item for the record's command writes the returned data back.
                        var updatedReinforData = UpdateMandrelDiameter(reinforData);
                        if (updatedReinforData != null)
                        {
                            var libItem = myOwner.LibDataFactory.CreateType(reinforData.CommandId);
                            libItem.UpdateLibItemData(reinforData.Data, updatedReinforData, null);
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Finds the minimum mandrel diameter for a command's bar. The bar diameter comes from
        /// GetReinforcementDiameter, and the stirrup flag is true only for GroupOfStirrupsData.
        /// </summary>
        private double GetMinDiametermandrelBySetup(DRDesignCmdData cmdData)
        {
            var barDiameter = GetReinforcementDiameter(cmdData);
            var isStirrup = cmdData is GroupOfStirrupsData;
            return GetMinDiametermandrelBySetup(barDiameter, isStirrup);
        }

        /// <summary>
        /// Returns NaN when no design setup is loaded; otherwise the concrete setup, cast to
        /// ICalculationSetup, decides the value.
        /// </summary>
        private double GetMinDiametermandrelBySetup(double barDiameter, bool isStirrup)
        {
            if (DRDesignSetup != null)
            {
                return ReinforcementHelper.GetMinDiametermandrelBySetup(DRDesignSetup.ConcreteSetup as ICalculationSetup, barDiameter, isStirrup);
            }

            return double.NaN;
        }

        /// <summary>
        /// Tests the four supported data types in order and returns the first match's Diameter. Any
        /// other type throws NotImplementedException, so callers may pass only these types or their
        /// subtypes.
        /// </summary>
        private double GetReinforcementDiameter(DRDesignCmdData cmdData)
        {
            if (cmdData is HangingData hangingData)
            {
                return hangingData.Diameter;
            }

            if (cmdData is SingleReinfBarData singleReinfBarData)
            {
                return singleReinfBarData.Diameter;
            }

            if (cmdData is InclinedReinfBarData inclinedReinfBarData)
            {
                return inclinedReinfBarData.Diameter;
            }

            if (cmdData is ReinfAroundDeviceData reinfAroundDeviceData)
            {
                return reinfAroundDeviceData.Diameter;
            }

            throw new NotImplementedException("GetReinforcementDiameter");
        }

        /// <summary>
        /// Collects the ids of opening geometries whose ShapeCode is not 4 and returns the first
        /// opening geometry with one of those ids, in dictionary order. When none qualifies,
        /// FirstOrDefault yields a default pair, so the method returns null.
        /// </summary>
        private GeomData GetRectOpeningDappedEndGeomData(DRDDataContract myWsData)
        {
            var availableOpenings = new List<int>();
            foreach (var i in myWsData.Geometry.Where(w => w.Value.CommandId.CompareTo(DRDesignCmdTypes.CreateOpeningCommandGuid) == 0))
            {
                // Each opening is converted through its lib item only to read ShapeCode. Records
                // that do not convert to OpeningData are left out.
                if (myOwner.LibDataFactory.CreateType(i.Value.CommandId).ToDRD(i.Value.Data, null) is OpeningData openingData)
                {
                    if (openingData.ShapeCode != 4)
                    {
                        availableOpenings.Add(i.Value.Id);
                    }
                }
            }

            return myWsData.Geometry
                .Where(gObjectData =>
                    gObjectData.Value.CommandId.CompareTo(DRDesignCmdTypes.CreateOpeningCommandGuid) == 0 &&
                    availableOpenings.Contains(gObjectData.Value.Id)).FirstOrDefault().Value;
        }

        /// <summary>
        /// Creates scene of reinforcement (bars layouts, openings, supports, load, dimension lines, etc.) see <see cref="IDRDEditorItem.ReinforcementsScene"/>
        /// </summary>
        public Scene2D ReinforcementsScene( IDRModel2D model2D, ReinforSetupData setupData,
            DRDDrawingSetup dRDDrawingSetup,
            PaletteSettingData paletteSetting)
        {
            // The legend is reset first, so a call that ends in the standard scene leaves
            // DesignReinforcementLegend returning null. Only the optimization branches fill the
            // legend, through their out argument.
            myLegendScene = null;

            // Optimization results are drawn only when a result type is requested. An optimization
            // of None, or Area in Design mode, falls through to the standard scene, and an unknown
            // optimization value throws.
            if (setupData.DrawOptimizationResults != eDRDResultsType.None)
            {
                switch (setupData.Optimization)
                {
                    case eDRDesignOptimization.None:
                        break;
                    case eDRDesignOptimization.Linear:
                        return DesignReinforcementScene(model2D, setupData, dRDDrawingSetup, paletteSetting, out myLegendScene);
                    case eDRDesignOptimization.Topology:
                        return TopologyReinforcementScene(model2D, setupData, dRDDrawingSetup, paletteSetting, out myLegendScene);
                    case eDRDesignOptimization.NonlinearTopology:
                        return NonlinearTopologyReinforcementScene(model2D, setupData, dRDDrawingSetup, paletteSetting, out myLegendScene);
                    case eDRDesignOptimization.Area:
                        // Area results are shown only outside Design reinforcement mode. In Design
                        // mode this case falls back to the standard scene.
                        if (setupData.ReinforcementMode != eDRReinforcementMode.Design)
                        {
                            return AreaReinforcementScene(model2D, setupData, dRDDrawingSetup, paletteSetting, out myLegendScene);
                        }
                        break;
                    default:
                        throw new NotImplementedException("ReinforcementsScene");
                }
            }

            return StandardReinforcementScene(model2D, setupData, dRDDrawingSetup, paletteSetting);
        }

        /// <summary>
        /// Draws the model's reinforcement with presenter settings taken from the drawing setup,
        /// using defaults when that setup is null. A model without a member gets a placeholder
        /// scene holding a single text label.
        /// </summary>
        private Scene2D StandardReinforcementScene(IDRModel2D model2D, ReinforSetupData reinfSetupData,
            DRDDrawingSetup dRDDrawingSetup,
            PaletteSettingData paletteSetting)
        {
            if (model2D?.Member != null)
            {
                // Zero means no dimension lines, either because drawing them is off or because no
                // drawing setup exists. Otherwise the setup's value is shifted up by one, so an
                // underlying value of 0 becomes 1.
                var dimLinesType = (dRDDrawingSetup != null && dRDDrawingSetup.DrawDimensionLines)
                    ? ((int)dRDDrawingSetup.DimensionLinesType) +
                      1
                    : 0;
                var setup = new DRModel2DPresenterSetup
                {
                    DrawGrid = dRDDrawingSetup != null && dRDDrawingSetup.DrawGrid,
                    DrawInputLoad = false,
                    DrawSolverData = false,
                    ActualItemId = dRDDrawingSetup != null ? dRDDrawingSetup.ActualReinforcementId : 0,
                    ActualItemCommandId = Guid.Empty,
                    DrawActualItem = true,
                    TypeIdentStr = "drdReinforcement",
                    PaletteSetting = paletteSetting,
                    DrawLcs = false,
                    LabelModelItemName =
                        dRDDrawingSetup != null && dRDDrawingSetup.DisplayMemberLabel,
                    DimensionLinesType = (DimensionLinesType)dimLinesType
                };

                return DRModel2DPresenter.DRModel2DScene(model2D, setup);
            }

            // This fallback is reached when model2D or its Member is null.
            var scene2D = new Scene2D();
            scene2D.AddText("Scene Reinforcements", 10, new Point(0, 0), 0, Scene2D.TextAlign.Left, null, null);
            return scene2D;
        }
        #endregion




        #region Design plaing result presentations

        /// <summary>
        /// Creates scene with design reinforcement expansion at the top, legend at the bottom and at the left expansion of 
        /// detail with description of complex optimization results {see <see cref="IDRDEditorItem.DesignReinforcementLegend"/>
        /// </summary>
        public Scene2D DesignReinforcementLegend(IDRModel2D model2D, ReinforSetupData setupData, DRDDrawingSetup dRDDrawingSetup)
        {
            // Ignores its arguments and returns the legend stored by the last ReinforcementsScene
            // call. It returns null if that call took the standard path or if none has happened
            // yet.
            return myLegendScene;
        }

        /// <summary>
        /// Builds the geometry scene first, then draws only the Solid-visibility reinforcements
        /// over it in parts. When area optimization results exist, it adds the subgroups of a named
        /// group. The result pairs the scene with the report text gathered while drawing.
        /// dRDDrawingSetup must be non-null whenever model2D has a member, because its properties
        /// are read without a check.
        /// </summary>
        public Tuple<Scene2D, string> DesignReinforcementDetail(IDRModel2D model2D, ReinforSetupData setupData,
            DRDDrawingSetup dRDDrawingSetup,
            PaletteSettingData paletteSetting)
        {
            var fullScene = new Scene2D();
            var tableScene = new Scene2D();
            var regenReport = string.Empty;
            // Without a member, the method returns an empty scene and an empty report.
            if (model2D?.Member != null)
            {
                //draw actual items for resulting compare
                var actItems = DRDesignModel2D.Member.AllReinforcements
                    .Where(r => r.PrideZaVisibility == PrideZaVisibility.Solid)
                    .ToList();
                // The first pass draws geometry only: reinforcement, loads, supports, generated
                // supports, region fill and labels are all off. LabelModelItemName ends up false
                // because the later assignment overrides the earlier one.
                var setup = CreateModel2DPresenterSetup(dRDDrawingSetup, paletteSetting);
                setup.DrawReinforcement = false;
                setup.DrawInputLoad = false;

                setup.LabelModelItemName = dRDDrawingSetup.DisplayMemberLabel;

                setup.FillRegion = false;
                setup.TypeIdentStr = "drdResults";
                setup.DrawHangingAsReinforcement = true;
                setup.DrawSupports = false;
                setup.DrawGeneratedSupports = false;

                setup.LabelModelItemName = false;

                fullScene = DRModel2DPresenter.DRModel2DScene(model2D, setup);

                // The second pass turns reinforcement back on and excludes every non-Solid item by
                // its type and operation id. It draws onto the same fullScene.
                setup.DrawReinforcement = true;
                setup.NotDrawnReinfOperationIds =
                    model2D.Member.AllReinforcements.Except(actItems).Select(it => Tuple.Create(it.GetType(), it.OperationId))
                        .ToList();
                DRModel2DPresenter.PresentReinforcementInParts(model2D, fullScene, setup);

                // The area optimization result is read through the calculation controller's model
                // provider for this model.
                var optRes = CalcController.GetModelProvider(model2D, true).ResultProvider
                    .GetResultAreaOptimization();

                if (optRes != null && optRes.HasResult)
                {
                    // Optimization detail is drawn only when at least one case is active and at
                    // least one Solid reinforcement exists.
                    if ((model2D.Cases.Any(c => c.IsActive) && actItems != null && actItems.Count > 0))
                    {
                        // The group is looked up by its exact name. Without such a group, nothing
                        // beyond the two reinforcement passes is drawn.
                        var actuallyRealGroup = DRDesignModel2D.Member.Groups.FirstOrDefault(g => g.Name == "ИГС");
                        if (actuallyRealGroup != null)
                        {
                            var subgroups =
                                AreaOptimizationHelper.GetSubgroupsOfReinforcementItem(
                                    actuallyRealGroup.Members.Select(m => m as IReinforcement2D).ToList());

                            // Maps each subgroup index to its size and first item, and an empty
                            // subgroup gets a null item. For example, subgroups of sizes 3 and 1
                            // give {0: (3, first of 0), 1: (1, first of 1)}. The whole map is
                            // passed to every draw call.
                            var subgroupVolume = new System.Collections.Generic.Dictionary<int, Tuple<int, IReinforcement2D>>();
                            for (int i = 0; i < subgroups.Count; i++)
                            {
                                subgroupVolume[i] = new Tuple<int, IReinforcement2D>(subgroups[i].Count, subgroups[i].FirstOrDefault());
                            }

                            for (int i = 0; i < subgroups.Count; i++)
                            {
                                var subGroup = subgroups[i];
                                // tableScene and regenReport are passed by ref, so each subgroup's
                                // drawing can extend what the earlier iterations produced.
                                DRResult1DPresenter.DrawDesignAreaOptimization(fullScene, model2D, subGroup, optRes, default(Matrix), true, subgroupVolume, dRDDrawingSetup.AreaOptimizationScale, dRDDrawingSetup.DrawDimensionLines, i, ref tableScene, ref regenReport);
                            }
                        }
                    }
                }
            }
            return new Tuple<Scene2D, string>(fullScene, regenReport);
        }

        /// <summary>
        /// Resets the four topology result fields to null.
        /// </summary>
        public void ClearTopologyDrawingResults()
        {
            TopoFemElements = null;
            TopoFemValues = null;
            TopoNodes = null;
            TopoPoints = null;
        }
        #endregion
        public void ClearTopoNonlinearDrawingResults()
        {
        }
    }
}
