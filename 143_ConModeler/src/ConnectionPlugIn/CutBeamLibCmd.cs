/*
 * Builds and maintains the cut operation in the connection library, where one member, the slave,
 * is cut by a beam, a plate of a beam, a plate or a work plane. CreateMyDefine declares the rows
 * keyed by the myID values cast to int, plus row 105, under which myWeld and this class keep the
 * web weld. FromCM fills those rows from CutBeamData and ToCM writes them back. MyValidate runs on
 * each change, sets list filters and row visibility, and forces dependent values.
 * InitializeOperation resolves continuous beams and stubs and then calls CleanUpDefaultValues
 * without cleanup, which writes the default web and flange welds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using GALVENO;
using CI.ApplicationSettings.PreDesign;
using ConModeler.Communication.Connections;
using ConModeler.ConnectionPlugIn.DataContract;
using ConModeler.ConnectionPlugIn.FilterTools;
using ConModeler.ConnectionPlugIn.LibCommand;
using ConModeler.Properties;
using SyneLin.Common;
using SyneLin.Connections;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.DataModel;
using SyneLin.Connections.Model;
using SyneLin.WsCommon;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using Newtonsoft.Json;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.CrossSection;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    ///     The library commad for cut command
    /// </summary>
    [Guid("7D534C4A-65B2-4daa-9A38-B77979FEF4E0")]
    public class CutBeamLibCmd : LibCommandItem<CutBeamData>
    {

        /// <summary>
        ///     Identifiers for individual rows in table of properties
        /// </summary>
        public enum myID
        {
            /// <summary>
            ///     Main group - general properties
            /// </summary>
            MainGroup,
            /// <summary>
            ///     Cutting object
            /// </summary>
            Master,
            /// <summary>
            ///     Modified object
            /// </summary>
            Slave,
            /// <summary>
            ///     Offset of plane
            /// </summary>
            Offset,
            /// <summary>
            ///     Welds parameters
            /// </summary>
            WeldGroup,
            /// <summary>
            ///     Web weld type
            /// </summary>
            WeldType,
            /// <summary>
            ///     Web weld thicknes
            /// </summary>
            WeldThickness,
            /// <summary>
            ///     Position of cuting plane
            /// </summary>
            CuttingPlanePos,
            /// <summary>
            ///     Orientation of plane
            /// </summary>
            CutOrientation,
            /// <summary>
            ///     Cutting object type (plate / beam)
            /// </summary>
            CuttingObjectType,
            /// <summary>
            ///     Cutting plate
            /// </summary>
            CuttingPlate,
            /// <summary>
            ///     Cutting plane
            /// </summary>
            CuttingWorkPlane,
            /// <summary>
            ///     Flanges weld parameters
            /// </summary>
            WeldDataMemberFlanges,
            /// <summary>
            ///     The version of command
            /// </summary>
            Version,
            /// <summary>
            /// Cutting method
            /// </summary>
            Method,
            /// <summary>
            /// Cutting entity BeamID + Either PlateID or NaN
            /// </summary>
            CuttingEnity,
            /// <summary>
            /// Cut part for beam
            /// </summary>
            CutPartOnMem1,
            /// <summary>
            /// Cut part for stub
            /// </summary>
            CutPartOnMem2,
            /// <summary>
            /// Cutting orientation , surface type
            /// </summary>
            CutMethodSurface
        }

        /// <summary>
        /// Weld sub library command
        /// </summary>
        static readonly WeldSubLibCmd myWeld;

        /// <summary>
        /// This is static constructor. Do not make here any initialization requiring or providing access to any application interfaces
        /// </summary>
        static CutBeamLibCmd()
        {
            // One weld helper is held in a static readonly field, so every CutBeamLibCmd instance
            // uses the same WeldSubLibCmd for its web weld rows.
            myWeld = new WeldSubLibCmd();
        }

        public CutBeamLibCmd(IConnectionEditorContextProvider contextProvider) : base(contextProvider)
        {
        }

        /// <summary>
        /// Creates common information and list of parameters.
        /// </summary>
        /// <param name="def">The command definition which will be filled with information about the position in library, set of parameters etc. (to be set)</param>
        public override void CreateMyDefine(LibItemDefine def)
        {
            // The stored wizard settings give the default flange weld material, but only when a
            // workspace is loaded and its design code matches; otherwise defaults for the current
            // design code are built, or, with no workspace, nothing is used and the material stays
            // null.
            var wizardData = SettingsStorage.ReadData<WizardSettings>();

            if (myContextProvider?.ActualContext.DataWs == null)
            {
                wizardData = null;
            }
            else
            {
                var designCode = myContextProvider.ActualContext.DataWs.HeaderData.DesignCode;
                if (wizardData == null || designCode != wizardData.DesignCode)
                {
                    wizardData = WizardSettings.Default(designCode);
                }
            }

            def.AddGroupe((int)myID.MainGroup, SyneLin.Connections.Properties.Resources.Cmd_CutBeam_Name, SyneLin.Connections.Properties.Resources.Cmd_CutBeam_TT);
            // Each row is keyed by an int cast from myID, and the enum values are implicit and
            // sequential, so reordering or inserting enum members changes the keys that stored
            // command data is read and written with.
            def.AddObject<SelectOpCmdProp>((int)myID.Slave, Resources.MemberCaption, Resources.Cmd_Cut_MemberTT, new SelectOpCmdProp(), true);
            def.AddEnum<CutPart>((int)myID.CutPartOnMem1, Resources.CutPartOnMem1, Resources.CutPartOnMem1TT, CutPart.KeepPositive, LibCmdDefines.CutPartDefine);
            // Master, CuttingPlate, CuttingWorkPlane and CuttingObjectType are still defined, but
            // MyValidate always hides them, and CuttingEnity below is the selector the user sees;
            // FromCM and InitializeOperation still write the older rows alongside it.
            def.AddObject<SelectOpCmdProp>((int)myID.Master, Resources.CutCmd_CutBy, Resources.CutCmd_CutByTT, new SelectOpCmdProp(), true);
            def.AddObject<SelectOpCmdProp>((int)myID.CuttingPlate, Resources.CutCmd_CutBy, Resources.CutCmd_CutByTT, new SelectOpCmdProp(), true);
            def.AddObject<SelectOpCmdProp>((int)myID.CuttingWorkPlane, Resources.CutCmd_CutBy, Resources.CutCmd_CutByTT, new SelectOpCmdProp(), true);
            def.AddEnum<RequiredPartType>((int)myID.CuttingObjectType, Resources.Cmd_CuttingObjType, Resources.Cmd_CuttingObjTypeTT, RequiredPartType.Beam, LibCmdDefines.ConnectionPartBeamPlatePlaneDefine);
            // The cutting entity starts as a beam selection, and the allowed part types (beam,
            // plate, plane) are passed as a binary-serialized description array so the property
            // can switch its filter between them.
            def.AddObject<SelectOpCmdWithFilterSwitchProp>((int)myID.CuttingEnity, Resources.CutCmd_CutBy, Resources.CutCmd_CutByTT, new SelectOpCmdWithFilterSwitchProp() { PartType = RequiredPartType.Beam }, true, TypeUnit.NotUnit, DataSerializer.WriteBIN(LibCmdDefines.ConnectionPartBeamPlatePlaneLst, typeof(RequiredPartTypeDescritionArray)));
            def.AddEnum<CutPart>((int)myID.CutPartOnMem2, Resources.CutPartOnMem2, Resources.CutPartOnMem2TT, CutPart.KeepPositive, LibCmdDefines.CutPartDefine);
            def.AddEnum<CutMethod>((int)myID.Method, Resources.Cmd_CuttingMethod, Resources.Cmd_CuttingMethodTT, CutMethod.BeamBeam, LibCmdDefines.CutMethod_BB_SUR_SURALL_MIT_TypeDefine);
            // This second method row uses the surface-only list; MyValidate shows it instead of
            // the Method row only when the cutting beam is of BeamType.OtherPart.
            def.AddEnum<CutMethod>((int)myID.CutMethodSurface, Resources.Cmd_CuttingMethod, Resources.Cmd_CuttingMethodTT_Surface, CutMethod.Surface, LibCmdDefines.CutMethodSurfaceTypeDefine);
            def.AddEnum<DistanceComparison>((int)myID.CuttingPlanePos, Resources.CutCmd_PositionOfCuttingPln, Resources.CutCmd_PositionOfCuttingPlnTT, DistanceComparison.Greater, LibCmdDefines.DefDistCloserFartherList);
            def.AddEnum<CutOrientation>((int)myID.CutOrientation, Resources.CutCmd_CutDirection, Resources.CutCmd_CutDirectionTT, CutOrientation.Web, LibCmdDefines.DefCutOrientationList);
            def.AddDouble((int)myID.Offset, Resources.OffsetCaption, Resources.CutCmd_OffsetTT, 0, TypeUnit.Length);
            def.AddGroupe((int)myID.WeldGroup, Resources.WeldsGroup, string.Empty);

            // With no wizard data the null-conditional yields null, so the flange weld is declared
            // with no material rather than throwing.
            var flangeWeldMaterial = wizardData?.DefaultWeldingMaterial.IdMprl;

            def.AddObject<WeldDataCmdProp>((int)myID.WeldDataMemberFlanges, Resources.FlangesCaption, Resources.FlangesWeldTT,
                new WeldDataCmdProp {WeldType = WeldDataCmdProp.WeldTypeCode.Fillet, Size = 0, Material = flangeWeldMaterial}, true);
            // The web weld rows come from the shared weld helper, not from this method, and they
            // land under the id 105 that CleanUpDefaultValues, MyValidate and GetPropertyMap also
            // use.
            myWeld.AddMyDefine(def, WeldDataCmdProp.WeldTypeCode.Fillet, Resources.WebsCaption, Resources.WebsWeldTT, true, myContextProvider.ActualContext);
            def.AddInt((int)myID.Version, "Version", string.Empty);
        }


        /// <summary>
        /// Works out default web and flange welds and writes them into rows 105 and
        /// WeldDataMemberFlanges. With cleanup false, both welds are written as Fillet_Butt at the
        /// rounding size; with cleanup true, existing welds of this operation give the sizes and
        /// types. Nothing is written when no workspace is loaded.
        /// </summary>
        public override void CleanUpDefaultValues(LibItemData libData, IConnectionEditorContext context, IPDSettings pDSettings, bool cleanup = true)
        {
            var data = context?.DataWs;
            if (data == null)
                return;

            var master = libData.ReadObject<SelectOpCmdProp>((int)myID.Master);
            var slave = libData.ReadObject<SelectOpCmdProp>((int)myID.Slave);
            var cuttingEntity = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.CuttingEnity);
            int currentOperationId = this.GetOperationID(libData);

            // Only beams whose operation id passes CheckBeamOperationId for this command are
            // candidates, and the same filter is repeated in InitializeOperation, MyValidate and
            // ToCM.
            var beams = context.ConnectionModel.Beams.Values.Where(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId)).ToList();

            var cutBeam = beams.Find(beam => beam.OperationId == cuttingEntity.ActualId);
            var modifiedBeam = beams.Find(beam => beam.OperationId == slave.ActualId);

            // The first plate of the cutting beam and of the modified beam are passed to
            // WriteWeld; either may be null when the beam is not found among the candidates.
            IPlate baseBeamPlate = cutBeam?.Plates?.Values.FirstOrDefault();
            IPlate modifiedBeamPlate = modifiedBeam?.Plates.Values.FirstOrDefault();
          
          
            var method = libData.ReadEnum<CutMethod>((int)myID.Method);
            // A null pDSettings makes the comparison false, so the non-metric size is used; for
            // example, without settings both default weld sizes become 0.004.
            bool IsMetric = (pDSettings?.PreferredRounding == CI.ApplicationSettings.PreDesign.PreferredRounding.MilliMetre);
            var rounding = IsMetric ? 0.00635 : 0.004;

            // These starting sizes stay as they are only when cleanup is false; the cleanup branch
            // overwrites them from CalculateCleanUpWeldSize.
            double webWeldSize = rounding;
            double flangeWeldSize = rounding;

            WeldDataCmdProp.WeldTypeCode webWeldType, flangeWeldType;
            webWeldType = flangeWeldType = WeldDataCmdProp.WeldTypeCode.Fillet_Butt;
            if (cleanup)
            {
                // Welds are looked up first on the modified member and, only if it has neither web
                // nor flange welds and has a stub, on the stub instead.
                var welds = ConnectedBeamTools.GetWeldsForOperationAndMember(context.ConnectionModel, currentOperationId, modifiedBeam);

                //try to find welds for stub
                if (!welds.WebWelds.Any() && !welds.FlangeWelds.Any() && modifiedBeam?.Stub != null)
                {
                    welds = ConnectedBeamTools.GetWeldsForOperationAndMember(context.ConnectionModel, currentOperationId, modifiedBeam.Stub);
                }

                // Both sizes come from one calculation over the found web and flange welds, and
                // are then applied to every found weld of the matching kind.
                var defaultwWeldSize = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, welds.WebWelds, welds.FlangeWelds);

                webWeldSize = defaultwWeldSize.webWeldSize;
                flangeWeldSize = defaultwWeldSize.flangeWeldSize;

                if (welds.WebWelds.Any())
                {
                    // The found welds are resized in place before their type is read, so the model
                    // welds carry the cleanup size as well.
                    welds.WebWelds.ForEach(w => { w.Size = webWeldSize; });
                    if (modifiedBeam != null && modifiedBeam.IsHollowSection())
                    {
                        // For a hollow section the type is read from a clone after
                        // SetWeldPosition, so the repositioned type is taken without moving the
                        // model weld itself.
                        var w = welds.WebWelds.First().Clone();
                        WeldTools.SetWeldPosition(w, modifiedBeam);
                        //On RHS cannot set different welds on web and flange 
                        webWeldType = (WeldDataCmdProp.WeldTypeCode)w.WeldType;
                    }
                    else
                    {
                        webWeldType = (WeldDataCmdProp.WeldTypeCode)welds.WebWelds.First().WeldType;
                    }
                }
                else
                {
                    // With no web weld found, the web weld row is cleared: size 0 and type
                    // NotSpecified.
                    webWeldSize = 0;
                    webWeldType = WeldDataCmdProp.WeldTypeCode.NotSpecified;
                }

                if (welds.FlangeWelds.Any())
                {
                    welds.FlangeWelds.ForEach(w => { w.Size = flangeWeldSize; });
                    if (modifiedBeam != null && modifiedBeam.IsHollowSection())
                    {
                        var w = welds.FlangeWelds.First().Clone();
                        WeldTools.SetWeldPosition(w, modifiedBeam);
                        //On RHS cannot set different welds on web and flange 
                        flangeWeldType = (WeldDataCmdProp.WeldTypeCode)w.WeldType;
                    }
                    else
                    {
                        flangeWeldType = (WeldDataCmdProp.WeldTypeCode)welds.FlangeWelds.First().WeldType;
                    }
                }
                else if (method == CutMethod.BevelPrepartionFlanges && welds.WebWelds.Any())
                {
                    //if welds on flanges are not found, use weld oh web as weld on flange
                    flangeWeldSize = webWeldSize;
                    flangeWeldType = webWeldType;
                }
                else
                {
                    flangeWeldSize = 0;
                    flangeWeldType = WeldDataCmdProp.WeldTypeCode.NotSpecified;
                }
            }

            // The web weld is written under 105 and the flange weld under WeldDataMemberFlanges;
            // both use the same plate pair and the same workspace.
            libData.WriteWeld(webWeldType, webWeldSize, baseBeamPlate, modifiedBeamPlate, data, 105);
            libData.WriteWeld(flangeWeldType, flangeWeldSize, baseBeamPlate, modifiedBeamPlate, data, (int)myID.WeldDataMemberFlanges);

        }

        /// <summary>
        /// Prepares a new cut operation. If the slave is a continuous beam, the roles are swapped
        /// so that a non-continuous beam is cut by another beam. A slave with a stub is switched to
        /// the Surface method. Default welds are then written without cleanup.
        /// </summary>
        public override void InitializeOperation(LibItemData libData, ConnectionCmdData cmdData, IConnectionEditorContext context, IPDSettings pDSettings)
        {
            var slave = libData.ReadObject<SelectOpCmdProp>((int)myID.Slave);
            var master = libData.ReadObject<SelectOpCmdProp>((int)myID.Master);
            var cuttingEntity = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.CuttingEnity);
            int currentOperationId = this.GetOperationID(libData);

            // The cutting entity holds a composite of beam id and plate index, so only the beam
            // part is used here to find the base beam in the whole connection model.
            var beams = context.ConnectionModel.Beams.Values.Where(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId)).ToList();

            // extract the base plate and beam
            LibCmdTools.ExtractBeamAndPlateOfBeamID(cuttingEntity.ActualId, out int baseBeamId, out int _);
            var baseBeam = context.ConnectionModel.BeamByOperationId(baseBeamId);

            var modifiedBeam = beams.Find(beam => beam.OperationId == slave.ActualId);

            // switch beams for Continuous 
            if (context?.DataWs == null)
                return;

            // The swap only happens when a base beam exists and the slave reports IsContinuous;
            // the new slave is the first non-continuous candidate and the new base is the first
            // candidate that differs from it.
            if (baseBeam != null && modifiedBeam?.IsContinuous() == true)
            {
                modifiedBeam = beams.Find(b => !b.IsContinuous());
                baseBeam = beams.Find(b => b != modifiedBeam);
                // If either beam cannot be found, for example when every candidate is continuous,
                // the rows are left unchanged.
                if (modifiedBeam != null && baseBeam != null)
                {
                    master.ActualId = baseBeam.OperationId;
                    cuttingEntity.ActualId = baseBeam.OperationId;
                    slave.ActualId = modifiedBeam.OperationId;
                    // Slave and Master are written first so the paths below are built from the
                    // stored ids; the master path then refreshes Master, CuttingPlate,
                    // CuttingObjectType and the CuttingEnity selection together.
                    libData.WriteObject<SelectOpCmdProp>((int)myID.Slave, new SelectOpCmdProp { ActualId = slave.ActualId });
                    libData.WriteObject<SelectOpCmdProp>((int)myID.Master, new SelectOpCmdProp { ActualId = master.ActualId });
                    var bp = LibCmdTools.GetBeamPath(libData.ReadObject<SelectOpCmdProp>((int)myID.Slave).ActualId, context);
                    var s = LibCmdTools.GetBeamPath(libData.ReadObject<SelectOpCmdProp>((int)myID.Master).ActualId, context);
                    LibCmdTools.WriteBeamOrPlateOperationId(libData, context, s, (int)myID.Master, (int)myID.CuttingPlate, (int)myID.CuttingObjectType);
                    LibCmdTools.WriteBeamOrPlateSelection(libData, context, s, (int)myID.CuttingEnity, new SelectOpCmdWithFilterSwitchProp());
                }
            }

            if (modifiedBeam?.Stub != null)
            {
                // A slave with a stub is always set to CutMethod.Surface here, and because this
                // runs before the weld defaults, those defaults follow the new method.
                libData.WriteEnum((int)myID.Method, CutMethod.Surface);
            }

            // cleanup is false, so both welds are written as Fillet_Butt at the rounding size
            // whatever welds already exist.
            this.CleanUpDefaultValues(libData, context, pDSettings, false);
        }

        /// <summary>
        ///     Validates or initializes the command data.
        ///     The command validation is executed every time when any value is changed to verify
        ///     the values validity and completeness and also to execute relations among values (enable or disable, show or hide some data)
        /// </summary>
        /// <param name="initialize">The input value inidicates that the data should be initialized by default, otherwise the data should be validated.</param>
        /// <param name="data">the input data</param>
        /// <param name="context">loaded Ws</param>
        /// <param name="ret">return value describes the success of validation; it contains also the list of properties enable status, hide/show status, filtering of lists and filling additional information</param>
        /// <returns>true on success, otherwise false</returns>
        public override bool MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret)
        {
            // Runs on every value change. It fills in a missing slave and cutting entity, builds
            // the selection filters, decides row visibility in ret.UnVisibility (true hides a
            // row), forces dependent enum values, and checks the web weld through myWeld. Rows
            // assigned with the indexer can be overridden by later steps, so the order of the
            // blocks below decides the final visibility.
            bool nextValidate = false;
            ret.UnVisibility.Add((int)myID.Version, true);
            ret.UnVisibility[(int)myID.CutMethodSurface] = true;

            data.ReadObject<SelectOpCmdProp>((int)myID.Master);
            var slave = data.ReadObject<SelectOpCmdProp>((int)myID.Slave);

          
            data.ReadObject<SelectOpCmdProp>((int)myID.CuttingPlate);
            data.ReadObject<SelectOpCmdProp>((int)myID.CuttingWorkPlane);
            int currentOperationId = this.GetOperationID(data);

            var beams = context.ConnectionModel.Beams.Values.Where(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId)).ToList();
            // With no candidate beams the method returns true without filters and without setting
            // ret.ResData.
            if (!beams.Any())
                return true;

            // An unset slave (0) defaults to the first candidate beam; the change is written back
            // below together with the other updates.
            if (slave.ActualId == default)
            {
                slave.ActualId = beams.First().OperationId;
            }

            var cuttingEntity = data.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.CuttingEnity);

            // extract the base plate and beam
            LibCmdTools.ExtractBeamAndPlateOfBeamID(cuttingEntity.ActualId, out int baseBeamId, out int _id2);
            var baseBeam = context.ConnectionModel.BeamByOperationId(baseBeamId);
            
            IConnectedBeam modifiedBeam = beams.Find(beam => beam.OperationId == slave.ActualId);

            FilterSelectOpCmdProp filterBeamPlatePlane = FilterSelectOpCmdProp.Default;
            FilterSelectOpCmdProp filterBeamPlate = FilterSelectOpCmdProp.Default;
            foreach (var beam in beams)
            {
                if (cuttingEntity.PartType == RequiredPartType.Beam && beam.OperationId != slave.ActualId)
                {
                    filterBeamPlatePlane.List.Add(new FilterSelectOpCmdProp.Rec { Id = beam.OperationId, Name = beam.Name, EntityType = EntityType.ConnectedBeam });
                }
                // The slave filter lists every candidate beam; the cutting-entity filter is set
                // separately inside the switch.
                filterBeamPlate.List.Add(new FilterSelectOpCmdProp.Rec { Id = beam.OperationId, Name = beam.Name, EntityType = EntityType.ConnectedBeam });
            }

            // filter for slave
            ret.SetFiltering((int)myID.Slave, filterBeamPlate);

            // isContinuousSlave depends only on the slave id having bits inside PlateOfBeamMask,
            // not on the beam's own flags.
            var isContinuousSlave = (slave.ActualId & LibCmdTools.PlateOfBeamMask) > 0;
            if (!isContinuousSlave)
            {
                // The kept-part row for the slave is hidden when the id has no mask bits, shown
                // when it has them and the beam is not OtherPart, and left unset for an OtherPart
                // slave so the OtherPart block below decides.
                ret.UnVisibility.Add((int)myID.CutPartOnMem1, true);
            }
            else if (modifiedBeam?.BeamType != BeamType.OtherPart)
            {
                ret.UnVisibility.Add((int)myID.CutPartOnMem1, false);
            }


            #region Set filter list for Cutting objects 

            // --Filter for Cutting object - Plane/Plate/Beam--
            switch (cuttingEntity.PartType)
            {
                case RequiredPartType.Beam:
                    // A missing cutting beam, or one equal to the slave, is replaced by the first
                    // other candidate as a composite id with plate index -1, which ToCM treats as
                    // the whole beam rather than a plate. If every candidate is the slave, the id
                    // stays as it was.
                    if (cuttingEntity.ActualId == default(int) || baseBeam?.OperationId == slave.ActualId)
                    {
                        foreach (var beam in beams)
                        {
                            if (beam.OperationId != slave.ActualId)
                            {
                                var cut_ID = LibCmdTools.CreateCompositeID_BeamAndPlateOfBeam(beam.OperationId, -1);
                                cuttingEntity.ActualId = cut_ID;
                                break;
                            }
                        }

                    }
                      
                    // The beam-and-plate filter may change cuttingEntity.ActualId, so the base
                    // beam is looked up again right after it.
                    LibCmdTools.SetFilterForBeamAndPlateOfBeam(data, context, currentOperationId, ret, cuttingEntity, (int)myID.CuttingEnity, false, false, false, false);

                    // try find actual base beam
                    baseBeam = beams.Find(beam => beam.OperationId == cuttingEntity.ActualId);

                    // not actual beam, try find new base beam
                    if (baseBeam == null)
                    {
                        LibCmdTools.ExtractBeamAndPlateOfBeamID(cuttingEntity.ActualId, out int beamid_,
                            out int plateid_);
                        baseBeam = context.ConnectionModel.BeamByOperationId(beamid_);
                        //check the the plate is on the same beam
                        if (baseBeam != null)
                        {
                            var plates = LibCmdTools.GetPlatesOfBeam(baseBeam);
                            // Only a valid plate index is handled; for example, plate index 2 on a
                            // beam with two plates is out of range and leaves the selection
                            // unchanged.
                            if (plateid_ > -1 && plates.Count > plateid_)
                            {
                                // A plate of the slave itself cannot cut it, so the selection
                                // moves to the first other beam as a plain id, or stays on the
                                // slave when no other beam exists.
                                if (baseBeam == modifiedBeam)
                                {
                                    //find different base beam
                                    bool found = false;
                                    foreach (var beam in beams)
                                    {
                                        if (beam.OperationId != slave.ActualId)
                                        {
                                            cuttingEntity.ActualId = beam.OperationId;
                                            found = true;
                                            break;
                                        }
                                    }
                                    //if different beam is not found, the slave must be used
                                    if (!found)
                                        cuttingEntity.ActualId = modifiedBeam.OperationId;
                                }
                                else
                                {
                                    // When cutting by a plate of another beam, OnCurrSide is
                                    // replaced by Greater and the position row is hidden, so the
                                    // user cannot pick the side.
                                    if (data.ReadEnum<DistanceComparison>((int)myID.CuttingPlanePos) ==
                                        DistanceComparison.OnCurrSide)
                                    {
                                        data.WriteEnum((int)myID.CuttingPlanePos, DistanceComparison.Greater);
                                    }

                                    ret.UnVisibility.Add((int)myID.CuttingPlanePos, true);
                                }
                            }
                        }
                    }


                    // The possibly changed cutting entity is written back so later reads and ToCM
                    // see the same id.
                    data.WriteObject<SelectOpCmdWithFilterSwitchProp>((int)myID.CuttingEnity, cuttingEntity);
                    break;
                case RequiredPartType.Plate:
                    {
                        int offsetOperationID = this.GetOperationID(data);
                        // The plate filter uses the same operation id as the one read above.
                        LibCmdTools.SetFilterForPlate(data, context, offsetOperationID, ret, cuttingEntity, (int)myID.CuttingEnity, null, false);
                    }

                    // As with a plate of a beam, a plain plate never keeps OnCurrSide: it becomes
                    // Greater and the position row is hidden.
                    if (data.ReadEnum<DistanceComparison>((int)myID.CuttingPlanePos) ==
                                       DistanceComparison.OnCurrSide)
                    {
                        data.WriteEnum((int)myID.CuttingPlanePos, DistanceComparison.Greater);
                    }

                    ret.UnVisibility.Add((int)myID.CuttingPlanePos, true);
                    break;
                default:
                    {
                        int id = this.GetOperationID(data);
                        LibCmdTools.SetFilterForWorkPlane(data, context, id, ret, cuttingEntity, (int)myID.CuttingEnity);
                    }

                    // Any other part type (the work plane case) hides both the position row and
                    // the Method row.
                    ret.UnVisibility.Add((int)myID.CuttingPlanePos, true);
                    ret.UnVisibility[(int)myID.Method] = true;
                    break;
            }

            #endregion

            #region Update other state
            // Writing the slave back stores the default chosen above; the legacy selector rows are
            // always hidden after this, so only CuttingEnity is shown.
            data.WriteObject((int)myID.Slave, slave);
            ret.UnVisibility.Add((int)myID.CuttingObjectType, true);
            ret.UnVisibility.Add((int)myID.Master, true);
            ret.UnVisibility.Add((int)myID.CuttingPlate, true);
            ret.UnVisibility.Add((int)myID.CuttingWorkPlane, true);

            var method = data.ReadEnum<CutMethod>((int)myID.Method);

            // Surface-based methods hide both the plane position and the orientation rows.
            if (method == CutMethod.Surface || method == CutMethod.SurfaceAllowCut)
            {
                //Cutting planes are replaced by Ploygon plane
                ret.UnVisibility[(int)myID.CuttingPlanePos] = true;
                ret.UnVisibility[(int)myID.CutOrientation] = true;
            }

            // The stub kept-part row is hidden by default and shown only for flange bevel
            // preparation when both the cutting entity and the slave ids have PlateOfBeamMask
            // bits.
            ret.UnVisibility[(int)myID.CutPartOnMem2] = true;
            if (method == CutMethod.BevelPrepartionFlanges)
            {
                // Bevel preparation forces the web weld to Bevel and, when the flange weld type is
                // not the enum default, the flange weld too.
                myWeld.SetWeldType(data, WeldDataCmdProp.WeldTypeCode.Bevel);
                var flangesWeldData = data.ReadObject<WeldDataCmdProp>((int)myID.WeldDataMemberFlanges);
                if (flangesWeldData.WeldType != default(WeldDataCmdProp.WeldTypeCode))
                {
                    flangesWeldData.WeldType = WeldDataCmdProp.WeldTypeCode.Bevel;
                    data.WriteObject((int)myID.WeldDataMemberFlanges, flangesWeldData);
                }

                if ((cuttingEntity.ActualId & LibCmdTools.PlateOfBeamMask) > 0 && (slave.ActualId & LibCmdTools.PlateOfBeamMask) != 0)
                {
                    ret.UnVisibility[(int)myID.CutPartOnMem2] = false;
                }
            }

			// A non-null string from the weld helper is a validation message; it is returned in
			// ret.Message and validation fails before the remaining visibility rules run.
			var webWeldValid =  myWeld.MyValidate(initialize, data, context, ret, ref nextValidate);
			if (webWeldValid != null)
			{
				ret.Message = webWeldValid;
				return false;
			}

            var position = data.ReadEnum<DistanceComparison>((int)myID.CuttingPlanePos);           
            var orientation = data.ReadEnum<CutOrientation>((int)myID.CutOrientation);
            bool generateWelds = true;

            // Welds are not generated for a BeamBeam cut on the current side or in both
            // orientations, nor for any cut by a work plane.
            if ((position == DistanceComparison.OnCurrSide || orientation == CutOrientation.Both) && method == CutMethod.BeamBeam)
            {
                generateWelds = false;
            }

            if (cuttingEntity.PartType == RequiredPartType.WorkPlane)
            {
                generateWelds = false;
            }

            // For bevel preparation that is not cut by a work plane, Both is reduced to Web, and
            // the orientation, position, web weld and weld group rows are hidden.
            if (method == CutMethod.BevelPrepartionFlanges && cuttingEntity.PartType != RequiredPartType.WorkPlane)
            {
                //When bevel preparation is used, user can't choose orientation
                if (orientation == CutOrientation.Both)
                {
                    data.WriteEnum((int)myID.CutOrientation, CutOrientation.Web);
                }
                WriteVisibility(ret.UnVisibility, (int)myID.CutOrientation, true);
                WriteVisibility(ret.UnVisibility, (int)myID.CuttingPlanePos, true);
                myWeld.SetVisibility(true, data, ret.UnVisibility);
                WriteVisibility(ret.UnVisibility, (int)myID.WeldGroup, true);
            }
            else
            {
                //Continuous
                bool showContinuousWelds = isContinuousSlave && cuttingEntity.PartType == RequiredPartType.WorkPlane;
                // Although named for showing welds, this case hides Method and orientation, forces
                // Surface and, through the condition below, hides the weld rows.
                if (showContinuousWelds)
                {
                    ret.UnVisibility[(int)myID.Method] = true;
                    ret.UnVisibility[(int)myID.CutOrientation] = true;
                    data.WriteEnum((int)myID.Method, CutMethod.Surface);
                }
                else if (cuttingEntity.PartType == RequiredPartType.WorkPlane || method == CutMethod.BeamBeam)
                {
                    // A work plane cut or a BeamBeam method shows the orientation row again, which
                    // overrides the hide set for Surface methods above when a work plane is
                    // combined with Surface.
                    ret.UnVisibility[(int)myID.CutOrientation] = false;
                }
                // Weld rows are hidden for a slave without mask bits when no welds are generated,
                // and for the continuous work plane case.
                if ((!isContinuousSlave && !generateWelds) || showContinuousWelds)
                {
                    myWeld.SetVisibility(true, data, ret.UnVisibility);
                    WriteVisibility(ret.UnVisibility, (int)myID.WeldDataMemberFlanges, true);
                    WriteVisibility(ret.UnVisibility, (int)myID.WeldGroup, true);
                }
            }

            // plate is hidden
            if (baseBeam?.BeamType == BeamType.OtherPart)
            {
                if (modifiedBeam?.BeamType == BeamType.OtherPart)
                {
                    // for stub it is hidden and fixed value
                    ret.UnVisibility.Add((int)myID.CutPartOnMem1, true);
                }
                ret.UnVisibility[(int)myID.CutMethodSurface] = false;
                ret.UnVisibility[(int)myID.Method] = true;
                ret.UnVisibility[(int)myID.CutOrientation] = true;
                data.WriteEnum((int)myID.Method, CutMethod.Surface);
                // The web weld rows are hidden only when key 105 is not already present in
                // UnVisibility, so an earlier hide is not set twice.
                if (!ret.UnVisibility.ContainsKey(105))
                {
                    //welds may be already hidden
                    myWeld.SetVisibility(true, data, ret.UnVisibility);
                }
                WriteVisibility(ret.UnVisibility, (int)myID.WeldDataMemberFlanges, true);
                WriteVisibility(ret.UnVisibility, (int)myID.WeldGroup, true);
            }
            else if (modifiedBeam?.BeamType == BeamType.OtherPart)
            {
                // A slave of type OtherPart with a normal cutting beam shows its kept-part row and
                // hides all weld rows.
                ret.UnVisibility.Add((int)myID.CutPartOnMem1, false);
                //welds may be already hidden
                if (!ret.UnVisibility.ContainsKey(105))
                {
                    myWeld.SetVisibility(true, data, ret.UnVisibility);
                }
                WriteVisibility(ret.UnVisibility, (int)myID.WeldDataMemberFlanges, true);
                WriteVisibility(ret.UnVisibility, (int)myID.WeldGroup, true);
            }

            // Both timber checks treat a missing beam as not timber.
            var isBaseTimber = baseBeam?.IsTimberSection() == true;
            var isModifiedTimber = modifiedBeam?.IsTimberSection() ?? false;
            //Timber
            if (isBaseTimber || isModifiedTimber)
            {
                //welds may be already hidden
                if (!ret.UnVisibility.ContainsKey(105))
                {
						myWeld.SetVisibility(true, data, ret.UnVisibility);
                }
                WriteVisibility(ret.UnVisibility, (int)myID.WeldDataMemberFlanges, true);
                WriteVisibility(ret.UnVisibility, (int)myID.WeldGroup, true);
            }

            var offset = data.ReadDouble((int)myID.Offset);

            // offset.IsZero() decides the beveled case, so SurfaceAllowCut with a nonzero offset
            // clears the weld types just like a timber member does.
            bool beveledPlates = method == CutMethod.SurfaceAllowCut && !offset.IsZero();
            if (isBaseTimber || isModifiedTimber || beveledPlates)
            {
                //reset weld types to not specified
                var flangesWeld = data.ReadObject<WeldDataCmdProp>((int)myID.WeldDataMemberFlanges);
                // Clearing writes NotSpecified into both the flange row and the web rows, so ToCM
                // later sends no weld type even when the weld branch runs.
                flangesWeld.WeldType = WeldDataCmdProp.WeldTypeCode.NotSpecified;
                data.WriteObject((int)myID.WeldDataMemberFlanges, flangesWeld);
                myWeld.SetWeldType(data, WeldDataCmdProp.WeldTypeCode.NotSpecified);
            }

            //Continuous and Cut Method == SurfaceAllowCut
            if (method == CutMethod.SurfaceAllowCut && isContinuousSlave)
            {
                // For SurfaceAllowCut on a slave with mask bits, the kept part is fixed to
                // KeepNegative and the row is hidden, which overrides any earlier choice.
                data.WriteEnum((int)myID.CutPartOnMem1, CutPart.KeepNegative);
                WriteVisibility(ret.UnVisibility, (int)myID.CutPartOnMem1, true);
            }

            #endregion

            // ResData returns the same data instance that was changed above, with every forced
            // value applied.
            ret.ResData = data;
            return true;
        }

        /// <summary>
        /// Migrate data from lowerVersion to actualVersion
        /// </summary>
        /// <param name="libData">data</param>
        /// <param name="globalVersion">version</param>
        public override void VersionUpdate(LibItemData libData, int globalVersion)
        {
        }

        /// <summary>
        /// Converts the given command data to the data copmonents defining particular command properties. The command data come from connection modeler.
        /// </summary>
        /// <param name="libData">the command data (to be set) </param>
        /// <param name="cmdData">The input command data</param>
        /// <param name="context">Connection model</param>
        public override void FromCM(LibItemData libData, CutBeamData cmdData, IConnectionEditorContext context)
        {
            // A work plane path is stored as a single identifier combined from the beam operation
            // id and the plane id; if parsing fails, none of the three cutting rows are written
            // and they keep their earlier values.
            if (ConnectionTemplatesTools.IsWorkPlaneByOperationArg(cmdData.CuttingObjectPath))
            {
                uint beamOpId = 0u;
                uint planeId = 0u;
                if (ConnectionTemplatesTools.ParseWorkPlaneOperationId(cmdData.CuttingObjectPath, ref beamOpId, ref planeId))
                {
                    int origID = (int)ConnectionModelTools.GetIdentifier(beamOpId, planeId);

                    libData.WriteObject<SelectOpCmdProp>((int)myID.CuttingWorkPlane,
                        new SelectOpCmdProp { ActualId = origID });
                    libData.WriteEnum((int)myID.CuttingObjectType, RequiredPartType.WorkPlane);
                    libData.WriteObject<SelectOpCmdWithFilterSwitchProp>((int)myID.CuttingEnity,
                        new SelectOpCmdWithFilterSwitchProp { PartType = RequiredPartType.WorkPlane, ActualId = origID });
                }
            }
            else
            {
                // For beam or plate paths, one call fills Master, CuttingPlate and
                // CuttingObjectType and another fills the CuttingEnity selection from the same
                // path.
                LibCmdTools.WriteBeamOrPlateOperationId(libData, context, cmdData.CuttingObjectPath, (int)myID.Master, (int)myID.CuttingPlate, (int)myID.CuttingObjectType);
                LibCmdTools.WriteBeamOrPlateOfBeamSelection(libData, context, cmdData.CuttingObjectPath, (int)myID.CuttingEnity, new SelectOpCmdWithFilterSwitchProp());
            }

            libData.WriteObject<SelectOpCmdProp>((int)myID.Slave,
                new SelectOpCmdProp { ActualId = ParseBeamPath(cmdData.ModifiedObjectPath, context) });
            libData.WriteDouble((int)myID.Offset, cmdData.Offset);
            libData.WriteEnum((int)myID.CuttingPlanePos, cmdData.PlaneOnCuttingObject);
            libData.WriteEnum((int)myID.CutOrientation, cmdData.Orientation);
            libData.WriteEnum((int)myID.CutPartOnMem1, cmdData.CutPartOnMem1);
            libData.WriteEnum((int)myID.CutPartOnMem2, cmdData.CutPartOnMem2);
            var code = cmdData.KeptPartCode;
            // When IsWeld is false, both weld rows keep whatever values they held before this
            // call.
            if (cmdData.IsWeld)
            {
                // Apparently, the cmdData.Weld is null if there is not filler plate between cut and modified beam
                if (cmdData.Weld != null)
                {
                    myWeld.FromCM(libData, cmdData.Weld, context);
                }

                // May be null if web is cut and there is one weld only
                if (cmdData.FlangesWeld != null)
                {
                    ConnectionDataContract wsData = null;
                    if (context != null)
                        wsData = context.DataWs;
                    // The flange weld material is looked up by name; with no context, null is
                    // passed as the workspace.
                    var material = ParseMaterial(cmdData.FlangesWeld.WeldMaterialName, wsData);
                    var weldCode = new WeldDataCmdProp
                    {
                        WeldType = (WeldDataCmdProp.WeldTypeCode)cmdData.FlangesWeld.WeldType,
                        Size = cmdData.FlangesWeld.Size,
                        Material = material
                    };
                    libData.WriteObject((int)myID.WeldDataMemberFlanges, weldCode);
                }
            }
            // The method is written last, after all other rows are filled.
            libData.WriteEnum((int)myID.Method, cmdData.Method);
        }

        /// <summary>
        /// Converts the data to the CutCmdData format which is used in connection modeler
        /// </summary>
        /// <param name="cmdData">Output command data which repecst SyneLin.Connections.Data.CutBeamData</param>
        /// <param name="libData">input data from library commad</param>
        /// <param name="context">Connection model</param>
        public override void ToCM(CutBeamData cmdData, LibItemData libData, IConnectionEditorContext context)
        {                      
            // The slave is always converted first; when the part type falls to the default case
            // below, only this path is set and every other field of cmdData is left unchanged.
            cmdData.ModifiedObjectPath =
                LibCmdTools.GetBeamPath(libData.ReadObject<SelectOpCmdProp>((int)myID.Slave).ActualId, context);

            var cuttingEntity = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.CuttingEnity);

            int currentOperationId = this.GetOperationID(libData);

            var beams = context.ConnectionModel.Beams.Values.Where(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId)).ToList();

            switch (cuttingEntity.PartType)
            {
                case RequiredPartType.WorkPlane:
                    cmdData.CuttingObjectPath = LibCmdTools.GetWorkPlanePath(cuttingEntity.ActualId, context);
                    break;
                case RequiredPartType.Plate:
                    cmdData.CuttingObjectPath =
                        LibCmdTools.GetObjectPath(context, cuttingEntity.ActualId, cuttingEntity.ActualId, cuttingEntity.PartType);
                    break;
                case RequiredPartType.Beam:
                    {
                        // extract the base
                        LibCmdTools.ExtractBeamAndPlateOfBeamID(cuttingEntity.ActualId, out var baseBeamId, out var baseBeamPlateInx);
                        // The composite id is decoded into beam id and plate index: an index of 0
                        // or more cuts by that plate of the beam, and a negative index cuts by the
                        // beam itself.
                        var baseBeam = context.ConnectionModel.BeamByOperationId(baseBeamId);
                        if (baseBeam != null)
                        {
                            // cut is done by beam plate
                            if (baseBeamPlateInx >= 0)
                            {
                                // An index beyond the beam's plate count leaves CuttingObjectPath
                                // as it was; for example, index 3 on a beam with three plates is
                                // skipped.
                                if (LibCmdTools.GetPlatesOfBeam(baseBeam).Count > baseBeamPlateInx && baseBeamPlateInx > -1)
                                {
                                    cmdData.CuttingObjectPath = LibCmdTools.GetPlateOfBeamByInxPath(baseBeamId, baseBeamPlateInx, context);
                                }
                            }
                            // cut is done by beam
                            else
                            {
                                cmdData.CuttingObjectPath = LibCmdTools.GetBeamPathOrNull(baseBeam.OperationId, context);
                            }
                        }
                        // cut is done by stub
                        else
                        {
                            cmdData.CuttingObjectPath = LibCmdTools.GetObjectPath(context, cuttingEntity.ActualId, cuttingEntity.ActualId, cuttingEntity.PartType);
                        }
                        break;
                    }
                default:
                    return;
            }

            cmdData.Offset = libData.ReadDouble((int)CutBeamLibCmd.myID.Offset);
            cmdData.PlaneOnCuttingObject =
                libData.ReadEnum<DistanceComparison>((int)CutBeamLibCmd.myID.CuttingPlanePos);
            cmdData.Orientation = libData.ReadEnum<CutOrientation>((int)CutBeamLibCmd.myID.CutOrientation);
            cmdData.CutPartOnMem1 = libData.ReadEnum<CutPart>((int)CutBeamLibCmd.myID.CutPartOnMem1);
            cmdData.CutPartOnMem2 = libData.ReadEnum<CutPart>((int)CutBeamLibCmd.myID.CutPartOnMem2);

            var method = libData.ReadEnum<CutMethod>((int)CutBeamLibCmd.myID.Method);
            cmdData.Method = method;
            // Because && binds tighter than ||, welds are written for any Surface, SurfaceAllowCut
            // or bevel method, or for a cut that is not in Both orientations, not on the current
            // side and not by a work plane. For example, BeamBeam with Web and Greater by a beam
            // writes welds, but BeamBeam with Both does not.
            if (method == CutMethod.Surface || method == CutMethod.SurfaceAllowCut || method == CutMethod.BevelPrepartionFlanges || 
                cmdData.Orientation != CutOrientation.Both && cmdData.PlaneOnCuttingObject != DistanceComparison.OnCurrSide 
                && cuttingEntity.PartType != RequiredPartType.WorkPlane)
            {
                // cmdData.Weld and cmdData.FlangesWeld are written into, not created, so both must
                // already exist; IsWeld is not set here and keeps its incoming value, and
                // context.DataWs must be loaded for the material name.
                myWeld.ToCM(cmdData.Weld, libData, context);

                WeldDataCmdProp flangesWeld = libData.ReadObject<WeldDataCmdProp>((int)myID.WeldDataMemberFlanges);
                cmdData.FlangesWeld.WeldType = (WeldTypeCode)flangesWeld.WeldType;
                cmdData.FlangesWeld.Size = flangesWeld.Size;
                cmdData.FlangesWeld.WeldMaterialName = GetWeldMaterialName(flangesWeld, context.DataWs.HeaderData.DesignCode);
            }
            else
            {
                // Outside the weld case, the weld objects are dropped and the weld flag is cleared
                // so no weld data goes to the connection modeler.
                cmdData.IsWeld = false;
                // there are no informations about weld
                cmdData.Weld = null;
                cmdData.FlangesWeld = null;
            }
        }


        /// <summary>
        /// Returns the property map for ConnectionModel compatibility 
        /// </summary>
        /// <returns></returns>
        public override List<PropertyMapItem> GetPropertyMap()
        {
            // Besides the base entries, the flange weld row is mapped as a Weld part and row 105
            // is mapped with ConnectionPartType.BoltGroup, both with WeldDataCmdProp as their
            // property type.
            var ret = base.GetPropertyMap();
            ret.Add(new PropertyMapItem
            {
                PropertyID = (int)myID.WeldDataMemberFlanges,
                PartType = ConnectionPartType.Weld,
                PropertyType = typeof(WeldDataCmdProp)
            });
            ret.Add(new PropertyMapItem
            {
                PropertyID = 105,
                PartType = ConnectionPartType.BoltGroup,
                PropertyType = typeof(WeldDataCmdProp)
            });
            return ret;
        }

    }
}
