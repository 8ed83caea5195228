/*
 * Applies a batch of load records to the workspace data and renders the loads view, alongside
 * helpers for SLS check values, remapping of ids and paths, and a reinforced-section dialog.
 * WriteCorrectData_Loads runs over one batch in three passes (added, then changed, then removed
 * records). Each pass may append follow-up records to addData rather than editing other items
 * directly. The member-level helpers share the workspace data in myWsData and build library items
 * through myOwner.LibDataFactory. LoadsScene turns the drawing and loads setup into presenter
 * flags, or returns a labelled placeholder scene when there is no member.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using SyneLin.WsLib;
using SyneLin.Common;

using SyneLin.DRDesignPresenter;
using GALVENO.Services.Concrete.ReinforcedSection;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Data;
using SyneLin.WsLibCssService;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesignCalculator.Check;
using GALVENO.Services.NonConformity;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using CI.GiCL2D;
using GALVENO.Concrete.SingleCheckProject.Builder;
using GALVENO.StructModel.Structure;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Document
    /// </summary>
    public partial class DRDEditorItem : SyneLin.DRDesignDRModel2DClearSript.IScriptExecutionContext, IDRDEditorItem, IDisposable, IDRDEditorContext, IDRDesignDataRepository
    {
        #region " Private "

        /// <summary>
        /// Constructs a material path based on the old material structure represented by material name
        /// </summary>
        /// <param name="oldNewMat">Material identifiers table </param>
        /// <param name="materialPath">Path to a material e.g. Concrete.GetMaterialRef(1).Name</param>
        /// <returns></returns>
        private string GetMaterialPathString(Dictionary<int, int> oldNewMat, string materialPath)
        {
            // Expects a path of the form "#<id>": the first character is skipped and the rest is
            // parsed, so "#3" with the table {3 → 7} becomes "#7".
            int id;
            if (!string.IsNullOrEmpty(materialPath) && int.TryParse(materialPath.Substring(1), out id))
            {
                int newId;
                // An id that parses but is not in the table is left as it is, like any path that
                // does not parse or is empty.
                if (oldNewMat.TryGetValue(id, out newId))
                {
                    return "#" + newId;
                }
                return materialPath;
            }
            return materialPath;
        }

        /// <summary>
        /// Swaps the id written between the first "(" and the last ")" of a master path by looking
        /// it up in the old-to-new table, e.g. "X(4)" with {4 → 9} gives "X(9)".
        /// </summary>
        private string GetMasterComponentString(Dictionary<int, int> oldNew, string masterMemberPath)
        {
            if (!string.IsNullOrEmpty(masterMemberPath))
            {
                // IndexOf returns -1 when there is no "(", so the +1 makes ind 0 in that case and
                // the parse then starts at the beginning of the string.
                int ind = masterMemberPath.IndexOf("(") + 1;
                int ind1 = masterMemberPath.LastIndexOf(")");
                int oid;
                if (int.TryParse(masterMemberPath.Substring(ind, ind1 - ind), out oid))
                {
                    int nid;
                    if (oldNew.TryGetValue(oid, out nid))
                    {
                        // Rebuilds the path from the prefix up to and including "(", the new id
                        // and a closing ")".
                        return masterMemberPath.Substring(0, ind) + nid + ")";
                    }
                    return masterMemberPath;
                }
            }
            return masterMemberPath;
        }

        /// <summary>
        /// Gives an id for an imported geometry or reinforcement item. It only moves the id when it
        /// clashes with an existing key, and it records every mapping in oldNew. lastIdGeom is a
        /// running maximum that the caller carries across calls.
        /// </summary>
        private int GetID(int oldID, ref int lastIdGeom, Dictionary<int, int> oldNew, bool geometry)
        {
            int newID = oldID;
            bool existGeom = false;
            // The geometry flag picks which workspace dictionary is checked for the clash:
            // geometry items or reinforcements.
            if (geometry)
                existGeom = myWsData.Geometry.Any(cdd => cdd.Key == oldID);
            else
                existGeom = myWsData.Reinforcements.Any(cdd => cdd.Key == oldID);

            if (existGeom)
            {
                // Example: existing keys {1, 2} and lastIdGeom = 2, so oldID 2 clashes, gets 3,
                // and 2 → 3 is recorded.
                newID = ++lastIdGeom;
                oldNew.Add(oldID, lastIdGeom);
            }
            else
            {
                // A free id maps to itself. Because Dictionary.Add rejects duplicate keys, passing
                // the same oldID twice into one table throws.
                oldNew.Add(newID, newID);
            }
            // Keeps lastIdGeom at the largest id issued so far. Example: a free oldID 5 with
            // lastIdGeom = 3 raises it to 5, so a later clash gets 6.
            if (lastIdGeom < newID)
                lastIdGeom = newID;

            return newID;
        }

        #endregion "Private"

        #region - metody -

        /// <summary>
        /// Method return values of recalculate check data
        /// </summary>
        /// <param name="calcCase">calculation case</param>
        /// <returns></returns>
        public IEnumerable<object> GetCheckValuesData(DRCalcCase calcCase)
        {
            // Stays null unless the case is an SLS case with a user combination, so callers
            // receive null rather than an empty list for every other case.
            IList<object> values = null;
            if (calcCase.CalcCaseType == CalcCaseType.CalcCaseSLS && calcCase.CombinationType == CombinationType.User)
            {
                values = new List<object>();
                // Concrete stress is checked against the case's predefined check combination, and
                // its coefficient is looked up by the check reference.
                DRDModeler.Data.OneCheck check = GetSLSResultCheck(Data.CheckSLSType.CheckStress, Data.CheckMaterialType.Concrete, calcCase.PredefinedCheckCombination);
                if (check != null)
                    values.Add(new StressLimitationCheckValue2D(check.CheckName, check.CheckReference, DRDModeler.Data.SetupCoefficient.GetValue(DRDesignSetup, check.CheckReference)));

                // Reinforcement stress uses combination 0, and its coefficient is looked up by the
                // check name rather than the reference.
                check = GetSLSResultCheck(Data.CheckSLSType.CheckStress, Data.CheckMaterialType.Reinforcement, 0);
                if (check != null)
                    values.Add(new StressLimitationCheckValue1D(check.CheckName, DRDModeler.Data.SetupCoefficient.GetValue(DRDesignSetup, check.CheckName)));

                check = GetSLSResultCheck(Data.CheckSLSType.CrackWidth, DRDModeler.Data.CheckMaterialType.NotDefined, 0);
                if (check != null)
                {
                    CheckCrackWidthSetting setting = CheckDispatcher.GetCrackWidthSettings(myWsData);
                    // Crack width adds two values, one for the Wst model and one for the Wlt
                    // model. Both carry the same pair of limits from the crack width settings.
                    values.Add(new CrackCheckValue1D(check.CheckName, DRDResultModelSLS.ModelType.Wst, setting.GetWstLimit(), setting.GetWltLimit()));
                    values.Add(new CrackCheckValue1D(check.CheckName, DRDResultModelSLS.ModelType.Wlt, setting.GetWstLimit(), setting.GetWltLimit()));
                }

                check = GetSLSResultCheck(Data.CheckSLSType.Deflection, DRDModeler.Data.CheckMaterialType.NotDefined, 0);
                if (check != null)
                {
                    // When there are no deflection settings, the node value is still added but
                    // with null limits.
                    DRDeflectionLimitData limitsData = null;
                    CheckDeflectionSetting setting = CheckDispatcher.GetDeflectionSettings(myWsData);
                    if (setting != null)
                        limitsData = new DRDeflectionLimitData(setting.TotalDeflectionCheck, setting.TotalDeflectionLimit, setting.IncrementDeflectionCheck, setting.IncrementDeflectionLimit);
                    // The vector (0, 1) gives the direction the deflection is measured in.
                    values.Add(new DeflectionCheckValueNode(check.CheckName, new Vector(0.0, 1.0), limitsData));
                }
            }
            return values;
        }

        /// <summary>
        /// True is project member contains deflection check
        /// </summary>
        /// <returns></returns>
        public bool IsDeflectionCheckAvailable()
        {
            // Deflection is only offered for a loaded member. It is refused when any part has a
            // frame joint attribute or any solver item is a SegmentLine2D.
            if (DRDesignModel2D == null || DRDesignModel2D.Member == null)
                return false;

            if (DRDesignModel2D.Member.Parts.Any(c => c.HasAttribute<FrameJointAttribute>()))
                return false;

            if (DRDesignModel2D.Member.SolverData.Any(c => c is SegmentLine2D))
                return false;

            return true;
        }

        /// <summary>
        /// Method return results of recalculate check data
        /// </summary>
        /// <param name="checkType">type of the check</param>
        /// <returns></returns>
        public bool RecalculateCheck(Data.CheckSLSType checkType)
        {
            // Rebuilds the check values exactly as GetCheckValuesData does, removes their min/max
            // entries from every SLS result, and then drops that check's result scenes.
            switch (checkType)
            {
                case Data.CheckSLSType.CrackWidth:
                    {
                        Data.OneCheck check = GetSLSResultCheck(Data.CheckSLSType.CrackWidth, Data.CheckMaterialType.NotDefined, 0);
                        if (check != null)
                        {
                            CheckCrackWidthSetting setting = CheckDispatcher.GetCrackWidthSettings(myWsData);
                            CrackCheckValue1D value1 = new CrackCheckValue1D(check.CheckName, DRDResultModelSLS.ModelType.Wst, setting.GetWstLimit(), setting.GetWltLimit());
                            CrackCheckValue1D value2 = new CrackCheckValue1D(check.CheckName, DRDResultModelSLS.ModelType.Wlt, setting.GetWstLimit(), setting.GetWltLimit());
                            // The removal is made on both the Wst and the Wlt model of each
                            // result. Each result is left with Wlt as its active model afterwards.
                            foreach (var item in ModelProvider.ResultProvider.Results.OfType<DRDResultSLS>())
                            {
                                item.SetActiveModel(DRDResultModelSLS.ModelType.Wst);
                                item.ActiveModel.RemoveCheckMinMaxValue1D2(value1);
                                item.SetActiveModel(DRDResultModelSLS.ModelType.Wlt);
                                item.ActiveModel.RemoveCheckMinMaxValue1D2(value2);
                            }
                        }
                        // The scenes are removed even when no matching check is found.
                        ResultSceneRepository.RemoveCheckScenes(CheckSetupData.TypeTable.CrackWidth);
                    }
                    break;
                case Data.CheckSLSType.Deflection:
                    {
                        Data.OneCheck check = GetSLSResultCheck(Data.CheckSLSType.Deflection, Data.CheckMaterialType.NotDefined, 0);
                        if (check != null)
                        {
                            DRDeflectionLimitData limitsData = null;
                            CheckDeflectionSetting setting = CheckDispatcher.GetDeflectionSettings(myWsData);
                            if (setting != null)
                                limitsData = new DRDeflectionLimitData(setting.TotalDeflectionCheck, setting.TotalDeflectionLimit, setting.IncrementDeflectionCheck, setting.IncrementDeflectionLimit);

                            // Uses the same name, vector and limits as GetCheckValuesData, which
                            // lets the remove call match the value added there.
                            DeflectionCheckValueNode value = new DeflectionCheckValueNode(check.CheckName, new Vector(0.0, 1.0), limitsData);
                            foreach (var item in ModelProvider.ResultProvider.Results.OfType<DRDResultSLS>())
                            {
                                item.SetActiveModel(DRDResultModelSLS.ModelType.Wst);
                                item.ActiveModel.RemoveCheckMinMaxValueNode(value);

                                item.SetActiveModel(DRDResultModelSLS.ModelType.Wlt);
                                item.ActiveModel.RemoveCheckMinMaxValueNode(value);
                            }
                        }
                        ResultSceneRepository.RemoveCheckScenes(CheckSetupData.TypeTable.CheckDeflection);
                    }
                    break;
                default:
                    // Only crack width and deflection can be recalculated; any other check type
                    // throws.
                    throw new NotImplementedException("RecalculateCheck");
            }
            // The result is true whenever no exception was thrown.
            return true;
        }
        #endregion

        #region TemplateEditor

        /// <summary>
        /// Method OpenRE
        /// </summary>
        /// <return>BoolParam</return>
        public BoolParam OpenRE()
        {
            // Takes the first cross-section of the workspace. With an empty dictionary,
            // FirstOrDefault yields a default pair whose Value is null.
            KeyValuePair<int, CrossSectionData> first = DataWs.CrossSections.FirstOrDefault();
            IReinforcedSection rs = RcsSectionBuilder.CreateReinforcedSection(CreateCrossSection(first.Value));
            // The dialog is reached by reflection through a public static method, which lets this
            // code call it without a compile-time reference to the client assembly.
            var create = LoadGrcsAssembly().GetMethod("OpenGrssDialog", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy);

            // The sixteen arguments are passed by position, so their order and count must match
            // the method's signature exactly, or Invoke throws.
            IReinforcedSection result = create.Invoke(null, new object[] { rs, null, null, new DRDStructuralModelFake(myWsData), null, DRDesignSetup, new NonConformityInSection(), new SetupPresenter(true), false, 1, MemberType.Beam, 1.0, 0.0, null, null, null }) as IReinforcedSection;

            // Returns true in every case, whatever the dialog returned.
            return new BoolParam() { Value = true };
        }

        private Type LoadGrcsAssembly()
        {
            // Assembly.Load resolves the assembly by its simple name. Because throwOnError is
            // true, GetType throws when the helper type is missing rather than returning null.
            System.Reflection.Assembly ass = System.Reflection.Assembly.Load("SyneLin.WsLibCssClient");
            Type grcs = ass.GetType("SyneLin.WsLibCssClient.GrcsHelper", true);
            return grcs;
        }

        #endregion

        #region Loads

        /// <summary>
        /// A changed header record replaces the stored header before regeneration.
        /// FullRegenerateDRDesign runs once for every batch, and twice when the header changed.
        /// </summary>
        private void WriteData_Loads(string p, WsDataRecorder_WriteType type, List<WsDataRecord> data)
        {
            // 1)
            WsDataRecord item = data.Find(ob => ob.Type == TypeIdent.drdHeader.ToString());
            if (item != null && item.Action == WsDataRecordAction.Change)
            {
                myWsData.HeaderData = item.Value as DRDHeaderData;
                FullRegenerateDRDesign();
            }

            FullRegenerateDRDesign();

        }

        /// <summary>
        /// Adjusts one batch of load records before it is applied. Added records get operation ids,
        /// and changed records may queue removals or clamp values. Removed load cases are then
        /// taken out of combinations. Follow-up records go into addData, and the method always
        /// returns null.
        /// </summary>
        private string WriteCorrectData_Loads(string idCorrect, List<WsDataRecord> data, List<WsDataRecord> addData)
        {
            // 1)
            foreach (var item in data.Where(i => i.Action == WsDataRecordAction.Add))
            {
                // Only line, point and surface load commands get their operation id from the
                // record id. Other load impulse commands pass through this pass untouched.
                if (item.Value is LoadImpulseData && (((LoadImpulseData)item.Value).CommandId.CompareTo(DRDesignCmdTypes.CreateLineLoadCommandGuid) == 0 || ((LoadImpulseData)item.Value).CommandId.CompareTo(DRDesignCmdTypes.CreatePointLoadCommandGuid) == 0
                        || ((LoadImpulseData)item.Value).CommandId.CompareTo(DRDesignCmdTypes.CreateSurfaceLoadCommandGuid) == 0))
                {
                    var itemLib = myOwner.LibDataFactory.CreateType(((LoadImpulseData)item.Value).CommandId);
                    var loadDRD = itemLib.ToDRD(((LoadImpulseData)item.Value).Data, null);
                    BaseLoadData loadData = loadDRD as BaseLoadData;
                    if (loadData != null)
                    {
                        loadData.OperationId = item.Id;
                        // SetOperationID on the library item is only called when its data has no
                        // AddData yet; the DRD object is updated in both cases.
                        if (((LoadImpulseData)item.Value).Data.AddData == null)
                        {
                            itemLib.SetOperationID(item.Id, ((LoadImpulseData)item.Value).Data);
                        }
                        itemLib.UpdateLibItemData(((LoadImpulseData)item.Value).Data, loadData, null);
                    }
                }
                if (item.Value is CalcCaseData)
                {
                    CalcCaseData calcCaseData = item.Value as CalcCaseData;
                    if (calcCaseData.CommandId.CompareTo(DRDesignCmdTypes.CreateLoadCaseCommandGuid) == 0)
                    {
                        ILibDataItem itemLib = myOwner.LibDataFactory.CreateType(calcCaseData.CommandId);
                        SyneLin.DRDesign.Data.LoadCaseData loadDRD = itemLib.ToDRD(calcCaseData.Data, null) as SyneLin.DRDesign.Data.LoadCaseData;
                        // A new load case takes the ids of every load impulse and internal force
                        // added in the same batch, not only those tied to it.
                        IEnumerable<int> loadIds = data.Where(c => c.Action == WsDataRecordAction.Add && c.Value is LoadImpulseData).Select(c => c.Id);
                        calcCaseData.LoadImpulses = new List<int>(loadIds);
                        IEnumerable<int> ifIds = data.Where(c => c.Action == WsDataRecordAction.Add && c.Value is InternalForcesData).Select(c => c.Id);
                        calcCaseData.InternalForces = new List<int>(ifIds);
                        // SetOperationID does nothing when the cast above yields null.
                        SetOperationID(itemLib, calcCaseData.Data, loadDRD, item.Id);
                    }
                    else if (calcCaseData.CommandId.CompareTo(DRDesignCmdTypes.CreateCombinationCommandGuid) == 0)
                    {
                        ILibDataItem itemLib = myOwner.LibDataFactory.CreateType(calcCaseData.CommandId);
                        SyneLin.DRDesign.Data.CombinationData loadDRD = itemLib.ToDRD(calcCaseData.Data, null) as SyneLin.DRDesign.Data.CombinationData;
                        SetOperationID(itemLib, calcCaseData.Data, loadDRD, item.Id);
                    }
                    else
                        throw new NotImplementedException("WriteCorrectData_Loads");
                }
            }

            // 2)
            foreach (var item in data.Where(i => i.Action == WsDataRecordAction.Change))
            {
                if (item.Value is CalcCaseData)
                {
                    CalcCaseData calcCaseData = item.Value as CalcCaseData;
                    var cc = myWsData.Loads.Values.FirstOrDefault(cdf => cdf.Id == calcCaseData.Id);
                    // Changing a case's load input type invalidates its contents. Every load and
                    // internal force it held is queued for removal.
                    if (cc != null && cc.LoadInputType != calcCaseData.LoadInputType)
                    {
                        DeleteAllItemsInCalcCase(calcCaseData, addData);
                    }
                }
                if (item.Value is LoadImpulseData && ((LoadImpulseData)item.Value).CommandId.CompareTo(DRDesignCmdTypes.CreatePointLoadCommandGuid) == 0)
                {
                    LoadImpulseData lid = item.Value as LoadImpulseData;
                    var itemLib = myOwner.LibDataFactory.CreateType(lid.CommandId);
                    var loadDRD = itemLib.ToDRD(lid.Data, null);
                    PointLoadData pd = loadDRD as PointLoadData;
                    if (pd != null)
                    {
                        // Only point loads with a nonzero eccentricity (tolerance 1e-6) on a
                        // bearing plate are checked.
                        if(!pd.EccOnBearingPlate.IsZero(1e-06))
                        {
                            double bpW = double.NaN;
                            // The master device path names the bearing plate through its operation
                            // id, and the plate's width is read from its geometry item. bpW stays
                            // NaN when the plate or its data cannot be found, and then the
                            // eccentricity is left as it is.
                            if(DRDesignTemplatesTools.IsBearingPlateByOperationArg(pd.MasterDevicePath))
                            {
                                // set max eccentricity of point load given opc param. PlateWidth
                                int bearingPlateId = DRDesignTemplatesTools.ParseBearingPlateOperationId(pd.MasterDevicePath);
                                var geomData =  myWsData.Geometry.Values.FirstOrDefault(cdg => cdg.Id == bearingPlateId);
                                if(geomData != null)
                                {
                                    var libData = myOwner.LibDataFactory.CreateType(geomData.CommandId).ToDRD(geomData.Data, null) as RectBearingPlateData;
                                    if(libData != null)
                                    {
                                        bpW = libData.Width;
                                    }
                                }
                            }
                            // Clamps the eccentricity to half the plate width and keeps its sign.
                            // Example: width 0.3 and eccentricity -0.2, so |-0.2| > 0.15 and the
                            // value becomes -0.15.
                            if(!double.IsNaN(bpW) && Math.Abs(pd.EccOnBearingPlate).IsGreater(bpW / 2, 1e-06))
                            {
                                pd.EccOnBearingPlate = Math.Sign(pd.EccOnBearingPlate) * bpW / 2;
                                itemLib.UpdateLibItemData(lid.Data, pd, null);
                            }
                        }
                    }
                }
            }

            // The final pass handles only removed load records, looking each one up by id in the
            // stored loads.
            foreach (var item in data.Where(i => i.Action == WsDataRecordAction.Remove && i.Type == TypeIdent.drdLoads.ToString()))
            {
                CalcCaseData calcCaseData = myWsData.Loads.Values.FirstOrDefault(cdh => cdh.Id == item.Id);
                if (calcCaseData != null)
                {
                    DeleteLoadCaseInCombinations(calcCaseData, addData);
                }
            }
            return null;
        }

        /// <summary>
        /// Removes the load case's entry from every combination that lists it and writes the
        /// changed rule back into that combination's data.
        /// </summary>
        private void DeleteLoadCaseInCombinations(CalcCaseData loadCase, List<WsDataRecord> addData)
        {
            foreach (CalcCaseData combination in myWsData.Loads.Values.Where(c => c.CommandId.CompareTo(DRDesignCmdTypes.CreateCombinationCommandGuid) == 0))
            {
                ILibDataItem itemLib = myOwner.LibDataFactory.CreateType(combination.CommandId);
                SyneLin.DRDesign.Data.CombinationData combData = itemLib.ToDRD(combination.Data, null) as SyneLin.DRDesign.Data.CombinationData;
                CombinationItem cmbItem = combData.CombinationRule.Items.Find(cdi => cdi.LoadId == loadCase.Id);
                if (cmbItem != null)
                {
                    combData.CombinationRule.RemoveItem(cmbItem);
                    itemLib.UpdateLibItemData(combination.Data, combData, null);
                }

                // A Change record is queued for every combination, even one that did not reference
                // the load case.
                addData.Add(new WsDataRecord() { Action = WsDataRecordAction.Change, Id = combination.Id, Type = TypeIdent.drdLoads.ToString(), Value = combination });
            }
        }

        /// <summary>
        /// Turns the loads and drawing setup into presenter flags and draws the member. Without a
        /// model or member it returns a scene holding only the text "Scene Loads".
        /// </summary>
        public CI.SceneDrw2D.Scene2D LoadsScene(IDRModel2D model2D, LoadsSetupData setupData, DRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting)
        {
            if (model2D != null && model2D.Member != null)
            {
                // A non-negative ActualLoadImpulse from the loads setup takes priority. Otherwise
                // ActualItemId falls back to the drawing setup's current load effect.
                int ideIt = setupData != null ? setupData.ActualLoadImpulse : -1;
                // Tab 0 means loads; any other tab means forces. For forces, a
                // NonCurrentLoadTypePresentation of 0 switches to solid lines.
                NonActualLoadDrawingType drawingType = (setupData.SelectedLoadsTabIndex == 0) ? NonActualLoadDrawingType.Loads : NonActualLoadDrawingType.Forces;
                drawingType = (drawingType == NonActualLoadDrawingType.Forces && (int)dRDDrawingSetup.NonCurrentLoadTypePresentation == 0) ? NonActualLoadDrawingType.Forces_SolidLines : drawingType;
                LabelInternalForces loadLabelType = (LabelInternalForces)((dRDDrawingSetup != null) ? ((int)dRDDrawingSetup.LabelValueType) : 0);
                // 0 means no dimension lines. Otherwise it is the setup's enum value shifted by
                // one, e.g. value 1 gives 2.
                var dimensionLinesType = (dRDDrawingSetup == null || !dRDDrawingSetup.DrawDimensionLines) ? 0 : (int)dRDDrawingSetup.DimensionLinesType + 1;
                DRModel2DPresenterSetup sceneSetup = new DRModel2DPresenterSetup()
                {
                    DrawGrid = (dRDDrawingSetup != null) ? dRDDrawingSetup.DrawGrid : false,
                    DrawInputLoad = true,
                    DrawSolverData = false,
                    DrawReinforcement = (dRDDrawingSetup != null) ? dRDDrawingSetup.DrawReinfocement : true,
                    ActualCalcCase = (dRDDrawingSetup != null) ? dRDDrawingSetup.ActualIdLoadCase : 0,
                    ActualItemId = (dRDDrawingSetup != null && ideIt < 0) ? dRDDrawingSetup.ActualIdOfLoadEffect : ideIt,
                    TypeIdentStr = (setupData.SelectedLoadsTabIndex == 0) ? TypeIdent.drdLoads.ToString() : TypeIdent.drdLoadImpulses.ToString(),
                    PaletteSetting = paletteSetting,
                    LoadScale = dRDDrawingSetup.LoadReactionScale,
                    LoadWeight = dRDDrawingSetup.LoadReactionWeight,
                    LoadScaleAllTypes = !dRDDrawingSetup.OneScaleAllLoads,
                    DrawLcs = (dRDDrawingSetup != null) ? dRDDrawingSetup.DrawBeamLCS : false,
                    ActualLoadType = (SyneLin.DRDesignPresenter.ActualLoadType)setupData.SelectedLoadsTabIndex,
                    NonActualLoadDrawingType = drawingType,
                    InternalForcesAsGraph = dRDDrawingSetup != null && dRDDrawingSetup.InternalForcesPresentation,
                    InternalForceGraphN = dRDDrawingSetup != null && dRDDrawingSetup.InternalForcePresentationN,
                    InternalForceGraphVz = dRDDrawingSetup != null && dRDDrawingSetup.InternalForcePresentationVz,
                    InternalForceGraphMy = dRDDrawingSetup != null && dRDDrawingSetup.InternalForcePresentationMy,
                    LabelForces = loadLabelType,
                    WallPresentType = (dRDDrawingSetup != null && dRDDrawingSetup.Transparency == eDRDesignTransparency.WireFrame) ? WallPresentType.AsWiredFrame : WallPresentType.AsDistint,
                    LabelModelItemName = (dRDDrawingSetup != null) ? dRDDrawingSetup.DisplayMemberLabel : false,
                    DrawImpulseSelectCalcCaseInCombi = setupData.DrawImpulseSelectCalcCaseInCombi,
                    DimensionLinesType = (DimensionLinesType)dimensionLinesType,
                };

                // DRModel2DPresenter builds the scene from the model and these settings.
                return DRModel2DPresenter.DRModel2DScene(model2D, sceneSetup);
            }

            CI.SceneDrw2D.Scene2D scene = new CI.SceneDrw2D.Scene2D();
            scene.AddText("Scene Loads", 10, new Point(0, 0), 0.0, CI.SceneDrw2D.Scene2D.TextAlign.Left, null, null);
            return scene;
        }

        /// <summary>
        /// Stamps the record id into the DRD command data, sets it on the library item only when
        /// there is no AddData yet, and writes the command back into the library data.
        /// </summary>
        private void SetOperationID(ILibDataItem libIt, LibItemData data, SyneLin.DRDesign.Data.DRDesignCmdData cmdData, int itemId)
        {
            if (cmdData != null)
            {
                cmdData.OperationId = itemId;
                if (data.AddData == null)
                {
                    libIt.SetOperationID(itemId, data);
                }
                libIt.UpdateLibItemData(data, cmdData, null);
            }
        }

        /// <summary>
        /// Queues a Remove record for every internal force and load impulse id of the case, and
        /// then empties both lists on the passed object. The removal records must be queued first,
        /// because the ids are gone once the lists are cleared.
        /// </summary>
        private void DeleteAllItemsInCalcCase(CalcCaseData calcCaseData, List<WsDataRecord> addData)
        {
            foreach (int ifId in calcCaseData.InternalForces)
            {
                addData.Add(new WsDataRecord() { Action = WsDataRecordAction.Remove, Id = ifId, Type = TypeIdent.drdIForces.ToString() });
            }
            foreach (int loadId in calcCaseData.LoadImpulses)
            {
                addData.Add(new WsDataRecord() { Action = WsDataRecordAction.Remove, Id = loadId, Type = TypeIdent.drdLoadImpulses.ToString() });
            }
            calcCaseData.InternalForces.Clear();
            calcCaseData.LoadImpulses.Clear();
        }

        /// <summary>
        /// Strips deleted internal force and load impulse ids from every calc case. A Change record
        /// is queued only for cases that actually lost an id.
        /// </summary>
        private void UpdateCalcCaseAfterDeleteLoads(IDictionary<TypeIdent, IList<int>> delLoads, List<WsDataRecord> addData)
        {
            foreach (var cc in myWsData.Loads.Values)
            {
                bool modify = false;
                IList<int> list = null;
                // A missing key or an empty list for a type leaves that type's references
                // unchanged.
                if (delLoads.TryGetValue(TypeIdent.drdIForces, out list) && list.Count > 0)
                {
                    foreach (var g in list)
                    {
                        if (cc.InternalForces.Contains(g))
                        {
                            cc.InternalForces.Remove(g);
                            modify = true;
                        }
                    }
                }
                if (delLoads.TryGetValue(TypeIdent.drdLoadImpulses, out list) && list.Count > 0)
                {
                    foreach (var g in list)
                    {
                        if (cc.LoadImpulses.Contains(g))
                        {
                            cc.LoadImpulses.Remove(g);
                            modify = true;
                        }
                    }
                }
                // The modify flag ensures each case is queued at most once, however many of its
                // ids were removed.
                if (modify)
                {
                    addData.Add(new WsDataRecord() { Action = WsDataRecordAction.Change, Id = cc.Id, Type = TypeIdent.drdLoads.ToString(), Value = cc });
                }
            }
        }
        #endregion
    }
}
