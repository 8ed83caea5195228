/*
 * Edits the settings of a rib plate operation in a connection: it declares the editable fields,
 * fills defaults from the connection model, sets which fields are visible and copies values
 * between the stored item data and the RibData command object. Every field is keyed by the integer
 * value of a myID member, and a shared plate sub-library and weld sub-library add their own fields
 * to the same definition and take part in validation, loading, saving and version upgrades.
 * InitializeOperation picks the side member, side plate and related entity, then calls
 * CleanUpDefaultValues without cleanup to write default weld, thickness and material. FromCM loads
 * the item from RibData and ToCM writes it back; the older BottomObjType, BottomBeam and
 * BottomPlate fields are still filled on load but stay hidden and are folded into RelatedToEntity
 * by UpdateToV17.
 */
using System.Linq;
using System.Runtime.InteropServices;
using SyneLin.OpenModel.Connection;
using GALVENO.StructModel.Libraries.Material;
using CI.ApplicationSettings.PreDesign;
using SyneLin.Connections;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.ApplicationSettings;

using System;

using GALVENO;
using CI.Common;

using SyneLin.WsLib;
using SyneLin.Common;

using Res = ConModeler.Properties.Resources;

namespace ConModeler.ConnectionPlugIn
{
    [Guid("6187C14E-2E64-42fd-B5F9-165E75CB5BAC")]
    public class RibLibCmd : LibCommandItem<RibData> 
    {
        /// <summary>
        /// Static, so one plate sub-library serves every RibLibCmd instance; it adds the plate
        /// fields in CreateMyDefine and is called again in MyValidate, FromCM and ToCM.
        /// </summary>
        static PlateDataSubLib basicPlateData;
		/// <summary>
		/// Static weld sub-library shared in the same way; its fields are added after the rib
		/// fields, and its validation message can reject the item.
		/// </summary>
		static WeldSubLibCmd myWeld; 

		#region constructor

        /// <summary>
        /// Runs once before the class is first used, so both sub-libraries exist before any
        /// instance method calls them.
        /// </summary>
        static RibLibCmd()
		{
			myWeld = new WeldSubLibCmd();
            basicPlateData = new PlateDataSubLib(0);
        }

        public RibLibCmd(IConnectionEditorContextProvider  contextProvider) :
            base(contextProvider, null)
		{
		    // Creates a units provider only when the base did not already supply one;
		    // CreateMyDefine passes it to the plate sub-library.
		    myUnitsProvider ??= new UnitsProvider();
		}

        #endregion constructor


		#region Enum
        /// <summary>
        /// Integer keys for every field of the item. The values are implicit positions, so
        /// inserting or reordering a member shifts the key of every member after it and changes
        /// which stored value each Read or Write call reaches.
        /// </summary>
        public enum myID : int
        {
            MainGroup,
            SideObjType,
            SideMember,
            SidePlate,
            /// <summary>
            /// BottomObjType, BottomBeam and BottomPlate are the older way of naming the related
            /// part; MyValidate hides them and UpdateToV17 copies them into RelatedToEntity.
            /// </summary>
            BottomObjType,
            BottomBeam,
            BottomPlate,
            Width,
            Height,
            Offset,
            PositionCode,
            PlateSideCode,
            ShapeCode,
            ShapeParam1,
            ShapeParam2,
            NumberOfRibs,
            Delta,
            IncludeFirst,
            FirstRibAzimuth,
            RibAngle,
            RadialRibCount,
            IsLastRib,
            Version,
            RelatedToEntity
        };
		#endregion Enum
			       
		#region deklarations
        public override void CreateMyDefine(LibItemDefine def)
		{

			// Rounding of the active context, so each default length below is snapped to the
			// nearest default size for that rounding instead of being used raw.
			var rnd = myContextProvider.ActualContext.Rounding;

            def.AddGroupe((int)myID.MainGroup, SyneLin.Connections.Properties.Resources.CmdName_RibHeader, "");
            def.AddObject<SelectOpCmdProp>((int)myID.SideMember, Res.Cmd_Member, Res.Cmd_Ribs_MemTT, new SelectOpCmdProp(), true);
            def.AddObject<SelectOpCmdProp>((int)myID.BottomBeam, Res.Cmd_RelatedItem, Res.Cmd_Ribs_RelatedItemTT, new SelectOpCmdProp(), true);
            def.AddObject<SelectOpCmdProp>((int)myID.BottomPlate, Res.Cmd_RelatedItem, Res.Cmd_Ribs_RelatedItemTT, new SelectOpCmdProp(), true);
            // The older related object type defaults to Beam.
            def.AddEnum((int)myID.BottomObjType, Res.Cmd_RelatedObjType, Res.Cmd_RelatedObjTypeTT, RequiredPartType.Beam, LibCmdDefines.ConnectionPartBeamPlateDefine);

            // Single selector that takes the place of the three fields above; it starts filtered
            // to beams and carries the serialized list of beam and plate part types as its extra
            // data.
            def.AddObject<SelectOpCmdWithFilterSwitchProp>((int)myID.RelatedToEntity, Res.Cmd_RelatedItem, Res.Cmd_Ribs_RelatedItemTT, new SelectOpCmdWithFilterSwitchProp()
            {
                PartType = RequiredPartType.Beam,
            }, b: true, obj: DataSerializer.WriteBIN(  LibCmdDefines.ConnectionPartBeamPlateLst, typeof(RequiredPartTypeDescritionArray)));

			// Plate fields from the shared sub-library are inserted here, between the related part
			// selector and the rib dimensions.
			basicPlateData.AddMyDefine(def, myContextProvider.ActualContext, myUnitsProvider);
            // Default width 0.05 and depth 0.08, each passed through GetClosestDefaultSize with
            // the context rounding.
            def.AddDouble((int)myID.Width, Res.Cmd_Width, Res.Cmd_WidthTT, DefaultSizeHelper.GetClosestDefaultSize(0.05, rnd), TypeUnit.HeightPlates);
			def.AddDouble((int)myID.Height, Res.Cmd_Depth, Res.Cmd_DepthTT, DefaultSizeHelper.GetClosestDefaultSize(0.08, rnd), TypeUnit.HeightPlates);
            // Trapezoidal by default; MyValidate shows D1 and D2 only for the Rectangular shape.
            def.AddEnum((int)myID.ShapeCode, Res.ShapeCaption, Res.Cmd_Ribs_ShapeTT, PlateShapeCode.Trapezoidal, LibCmdDefines.PlateShapeCodeDefine); 
            def.AddDouble((int)myID.ShapeParam1, Res.Cmd_Dimension_D1, Res.Cmd_Rib_D1_ChamferDepth, DefaultSizeHelper.GetClosestDefaultSize(0.02, rnd), TypeUnit.HeightPlates);
            def.AddDouble((int)myID.ShapeParam2, Res.Cmd_Dimension_D2, Res.Cmd_Rib_D2_ChamferWidth, DefaultSizeHelper.GetClosestDefaultSize(0.02, rnd), TypeUnit.HeightPlates);

            def.AddObject<SelectOpCmdProp>((int)myID.SidePlate, Res.Cmd_Ribs_CssParts, Res.Cmd_Ribs_CssPartsTT, new SelectOpCmdProp(), true);
            def.AddEnum((int)myID.PlateSideCode, Res.Cmd_Ribs_Surface, Res.Cmd_Ribs_PlacementTT, PlateSideCode.Center, LibCmdDefines.PlateSideDefine);
            // Location decides which spacing fields are shown: Center hides Delta, any other value
            // hides IncludeFirst.
            def.AddEnum((int)myID.PositionCode, Res.LocationCaption, Res.Cmd_Ribs_LocationTT, PositionCode.Center, LibCmdDefines.FrontRearBothCenterDefine);
            def.AddDouble((int)myID.Offset, Res.Cmd_PositionX, Res.Cmd_Rib_PositionXTT, 0, TypeUnit.HeightPlates);
            // Defaults to one rib; Delta is shown only when this is 2 or more and the location is
            // not Center.
            def.AddInt((int)myID.NumberOfRibs, Res.Cmd_Repeated, Res.Cmd_Ribs_RepeatedTT, 1);
            def.AddDouble((int)myID.Delta, Res.Cmd_DeltaX, Res.Cmd_Rib_DeltaXTT, DefaultSizeHelper.GetClosestDefaultSize(0.05, rnd), TypeUnit.HeightPlates);
            def.AddBool((int)myID.IncludeFirst, Res.Cmd_Ribs_IncludeFirst, Res.Cmd_Ribs_IncludeFirstTT, true);
            // These four radial fields are shown only when the selected member has uncoiled
            // segments, which MyValidate treats as a diaphragm.
            def.AddDouble((int)myID.FirstRibAzimuth, Res.Cmd_Ribs_Azimuth, Res.Cmd_Ribs_AzimuthTT, 0, TypeUnit.BeamAngle);
            def.AddDouble((int)myID.RibAngle, Res.Cmd_Ribs_RibAngle, Res.Cmd_Ribs_RibAngleTT, 0, TypeUnit.BeamAngle);
            def.AddInt((int)myID.RadialRibCount, Res.Cmd_Ribs_RadialRibDivision, Res.Cmd_Ribs_RadialRibDivisionTT, 1);
            def.AddBool((int)myID.IsLastRib, Res.Cmd_Ribs_IncludeLast, Res.Cmd_Ribs_IncludeLastTT, false);

            // Weld fields are appended last, defaulting to a double fillet.
            myWeld.AddMyDefine(def, WeldDataCmdProp.WeldTypeCode.DoubleFillet, Res.AllWelds, Res.AllWeldsTT, false,myContextProvider.ActualContext);
			// Version field with an empty tooltip; MyValidate always hides it.
			def.AddInt((int)myID.Version, "Ver", string.Empty, 0);

		}


        #endregion deklarations



        #region Cmd Actions
        /// <summary>
        /// Writes default weld, plate thickness and material into the item from the connection
        /// model. With cleanup false it writes fixed defaults chosen by the preferred rounding;
        /// with cleanup true it also resizes the operation's existing welds and rounds the rib
        /// plate thickness from the model.
        /// </summary>
        public override void CleanUpDefaultValues(LibItemData libData, IConnectionEditorContext context, IPDSettings pDSettings, bool cleanup = true)
        {
            var dataCon = context?.DataWs;
            // Without a data workspace there is nothing to write, so the item is left unchanged.
            if (dataCon == null) return;
            // Imperial rounding picks the larger defaults below: weld 0.00635 instead of 0.004 and
            // thickness 0.0127 instead of 0.012.
            bool imperial = pDSettings.PreferredRounding == PreferredRounding.Imperial;

            var currentOperationId = GetOperationID(libData);
            // Only beams accepted by CheckBeamOperationId for the current operation are
            // considered.
            var beams = context.ConnectionModel.Beams.Values.Where(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId)).ToList();
            var beam = libData.ReadObject<SelectOpCmdProp>((int)myID.SideMember);
            var selectedBeam = beams.Find(b => b.OperationId == beam.ActualId);
            // The first plate of the selected side member; if the member is not found or has no
            // plates, nothing at all is written.
            var sidePlate = selectedBeam?.Plates.Values.FirstOrDefault();

            if (sidePlate != null)
            {
                double ribWeldSize = imperial ? 0.00635 : 0.004;
                double ribThickness = imperial ? 0.0127 : 0.012;

                WeldDataCmdProp.WeldTypeCode weldType = WeldDataCmdProp.WeldTypeCode.DoubleFillet;

                IPlate bottomPlate = null;
                if (cleanup)
                {
                    // The rib plate this operation created, if any; it becomes the weld reference
                    // and the source of thickness and material.
                    bottomPlate = context.ConnectionModel.AllPlates?.Values?.FirstOrDefault(p => p.OperationId == currentOperationId && p.PartType == ConnectionPartType.RibPlate);
                    var weldsSB = ConnectedBeamTools.GetWeldsForOperationAndMember(context.ConnectionModel, currentOperationId, bottomPlate);

                    // Weld size computed from the found welds; only the first value of the
                    // returned pair is used.
                    var weldSizes = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, weldsSB.Item1);
                    ribWeldSize = weldSizes.Item1;

                    // Every weld of the operation gets the same size, set directly on the weld
                    // objects.
                    weldsSB.Item1?.ForEach(w => w.Size = ribWeldSize);
                    var weld = weldsSB.Item1?.FirstOrDefault();
                    // The weld type is taken from the first weld only when its numeric value is a
                    // member of WeldTypeCode.
                    if (weld != null && Enum.IsDefined(typeof(WeldDataCmdProp.WeldTypeCode), (int)weld.WeldType))
                    {
                        weldType = (WeldDataCmdProp.WeldTypeCode)weld.WeldType;
                    }
                    else
                    {
                        // No welds, or an unknown weld type, means the item records no weld: size
                        // 0 and NotSpecified.
                        ribWeldSize = 0;
                        weldType = WeldDataCmdProp.WeldTypeCode.NotSpecified;
                    }

                    // A nonzero model thickness is rounded by Mround2 in the "up" direction using
                    // the plate thickness precision; a missing plate or a zero thickness keeps the
                    // default.
                    ribThickness = bottomPlate != null && bottomPlate.Thickness != 0 ? 
                        CI.Mathematics.Rounding.Mround2(bottomPlate.Thickness, pDSettings.PrecisionRoundingPltThickness, "up") : 
                        ribThickness;

                    if (bottomPlate != null)
                    {
                        // The rounded thickness is set back on the model plate so item and model
                        // agree.
                        bottomPlate.Thickness = ribThickness;
                    }
                }

                // The weld is tied to the rib plate when cleanup found one, otherwise to the side
                // plate; material below follows the same preference.
                libData.WriteWeld(weldType, ribWeldSize, bottomPlate ?? sidePlate, dataCon, 105);
                libData.WritePlateThickness(ribThickness, 151);
                libData.WriteMaterial((bottomPlate?.Material ?? sidePlate?.Material), 150);
            }
        }

        /// <summary>
        /// Fills a new item from the connection model: chooses the side member and its plate,
        /// chooses the related entity, writes its selection path and then writes defaults. Beams
        /// are ordered by OperationId, so the lowest id wins each choice.
        /// </summary>
        public override void InitializeOperation(LibItemData libData, ConnectionCmdData cmdData, IConnectionEditorContext context, IPDSettings pDSettings)
        {
            var currentOperationId = GetOperationID(libData);
            var beam = libData.ReadObject<SelectOpCmdProp>((int)myID.SideMember);

            var beams = context.ConnectionModel.Beams.Values.Where(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId)).ToList();
            // Ended, that is not continuous, beams are preferred as the side member; continuous
            // beams are the fallback.
            var endedBeams = beams.Where(b => !ConnectedBeamTools.IsContinuous(b)).OrderBy(x => x.OperationId);
            var firstended = endedBeams?.FirstOrDefault();
            var contBeams = beams.Where(b => ConnectedBeamTools.IsContinuous(b)).OrderBy(x => x.OperationId);
            var firstContinuous = contBeams?.FirstOrDefault();
            // If the operation has no beams, the stored SideMember id is kept as read.
            if (firstended != null)
            {
                beam.ActualId = firstended.OperationId;
            }
            else if (firstContinuous != null)
            {
                beam.ActualId = firstContinuous.OperationId;
            }

            libData.WriteObject((int)myID.SideMember, new SelectOpCmdProp() { ActualId = beam.ActualId });


            var selectedBeam = beams.Find(b => b.OperationId == beam.ActualId);
            // A continuous beam junction plate is preferred as the side plate, otherwise the
            // beam's first plate; with no plate SidePlate keeps its stored value.
            var sidePlate = selectedBeam?.Plates.Values.FirstOrDefault(p => p.PartType == ConnectionPartType.ContinuousBeamJunctionPlate) ?? selectedBeam?.Plates.Values.FirstOrDefault();

            if (sidePlate != null)
            {
                libData.WriteObject((int)myID.SidePlate, new SelectOpCmdProp()
                {
                    ActualId = sidePlate.Id
                });
            }

            SelectOpCmdWithFilterSwitchProp bottomPlate = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.RelatedToEntity);

            if (beams.Count == 1) // Determine bottom plate for member-member
            {
                // Find the plate in connection model that is not part of the beam in context
                var onlyBeam = beams[0];
                // AllPlates is enumerated as key-value pairs; when no plate matches, the default
                // pair gives a null Value, which the next test handles.
                var plate = context.ConnectionModel.AllPlates.Where(plt => onlyBeam.Plates.Values.Contains(plt.Value) == false).FirstOrDefault().Value; // Finds the only plate   

                // If the plate belong to the host element (for example CFS & timber plate), specify the plate and host
                if (plate != null && plate.Assembly == null)
                {
                    bottomPlate.ActualId = plate.OperationId;
                    bottomPlate.PartType = RequiredPartType.Plate;
                }
                else if (firstended != null)
                {
                    bottomPlate.ActualId = firstended.OperationId;
                }
                else if (firstContinuous != null)
                {
                    bottomPlate.ActualId = firstContinuous.OperationId;
                }
            }
            else
            if (beam.ActualId == firstended?.OperationId)
            {
                // Side member is the first ended beam: relate it to the first continuous beam, or,
                // when every beam is ended, to the next ended one. Because there are at least two
                // beams here, First always finds that second ended beam.
                if (contBeams.Any())
                {
                    bottomPlate.ActualId = firstContinuous?.OperationId ?? bottomPlate.ActualId;
                }
                else
                {
                    bottomPlate.ActualId = endedBeams.First(b => b.OperationId != firstended.OperationId)?.OperationId ?? bottomPlate.ActualId;
                }
            }
            else if (beam.ActualId == firstContinuous?.OperationId)
            {
                // Side member is the first continuous beam: relate it to another continuous beam
                // when one exists, else to the first ended beam, else keep the stored id.
                if (contBeams.Count() > 1)
                {
                    bottomPlate.ActualId = contBeams.First(b => b.OperationId != firstContinuous.OperationId)?.OperationId ?? bottomPlate.ActualId;
                }
                else
                {
                    bottomPlate.ActualId = firstended?.OperationId ?? bottomPlate.ActualId;

                }
            }
            // Only ActualId is written here; the part type used to build the path below is the one
            // held in the local object.
            libData.WriteObject((int)myID.RelatedToEntity, new SelectOpCmdWithFilterSwitchProp()
            {
                ActualId = bottomPlate.ActualId
            });
            string selection = "";
            // The path is built for a beam or a plate according to part type; any other type
            // leaves the selection empty.
            if (bottomPlate.PartType == RequiredPartType.Beam)
            {
                selection = LibCmdTools.GetBeamPath(libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.RelatedToEntity).ActualId, context);
            }
            else if (bottomPlate.PartType == RequiredPartType.Plate)
            {
                selection = LibCmdTools.GetPlatePath(libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.RelatedToEntity).ActualId, context);
            }

            LibCmdTools.WriteBeamOrPlateSelection(libData, context, selection, (int)myID.RelatedToEntity, new SelectOpCmdWithFilterSwitchProp());

            // With cleanup false, weld, thickness and material come from the fixed defaults and
            // the side plate, and model welds are not touched.
            CleanUpDefaultValues(libData, context, pDSettings, false);
        }

        /// <summary>
        /// Sets field visibility and selection filters for the editor and runs both sub-library
        /// validations. Returns false only when the weld sub-library reports a message.
        /// </summary>
        public override bool MyValidate(
			bool initialize,
			LibItemData data,
            IConnectionEditorContext context,
			ValidateResult ret)
        {
            ret.UnVisibility.Add((int)myID.Version, true);

            var beam = data.ReadObject<SelectOpCmdProp>((int)myID.SideMember);

            var sidePlate = data.ReadObject<SelectOpCmdProp>((int)myID.SidePlate);

            var currentOperationId = GetOperationID(data);

            // An unset side member falls back to the Id of the first beam in the data workspace.
            if (beam.ActualId == 0)
            {
                var beamId = context.DataWs.Beams.First().Value.Id;
                beam.ActualId = beamId;
            }

            var selectedBeam = context.ConnectionModel.BeamByOperationId(beam.ActualId);

            bool isDiaphragm = false;

            if (beam.ActualId != 0 && selectedBeam != null)
            {
                // A member with uncoiled segments is treated as a diaphragm, which switches the
                // editor to the radial rib fields.
                if (selectedBeam.UncoiledSegments != null)
                {
                    isDiaphragm = true;
                }
                else if (sidePlate.ActualId == 0 || sidePlate.ActualId > selectedBeam.Plates.Count)
                {
                    // A side plate id of 0 or above the member's plate count is reset to 1; for
                    // example 3 on a member with two plates becomes 1.
                    sidePlate.ActualId = 1;
                }
            }
            LibCmdTools.SetFilterForBeam(data, context, currentOperationId, ret, beam, (int)myID.SideMember);

            var filter = FilterSelectOpCmdProp.Default;
            if (!isDiaphragm && selectedBeam != null)
            {
                // The side plate choices are the member's plates, labelled by part type name with
                // sequence.
                filter.List.AddRange(selectedBeam.Plates.Values.Select(p => new FilterSelectOpCmdProp.Rec() { Id = p.Id, Name = ConnectedBeamTools.GetPartTypeNameWithSequence(p) }));

                ret.SetFiltering((int)myID.SidePlate, filter);
                data.WriteObject((int)myID.SidePlate, sidePlate);
            }

            var selectedOperation = data.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.RelatedToEntity);
            // During initialization, a model that holds an initial plate switches the related
            // entity to plate selection before its filter is set.
            if (initialize && context.ConnectionModel != null)
            {
                if (context.ConnectionModel.Parts.Values.OfType<IPlate>().FirstOrDefault(p => p.PartType == ConnectionPartType.InitialPlate) != null)
                {
                    selectedOperation.PartType = RequiredPartType.Plate;
                }
            }

            if (selectedOperation.PartType == RequiredPartType.Beam)
            {
                LibCmdTools.SetFilterForBeam(data, context, currentOperationId, ret, selectedOperation, (int)myID.RelatedToEntity);
            }
            else
            {
                LibCmdTools.SetFilterForPlate(data, context, currentOperationId, ret, selectedOperation, (int)myID.RelatedToEntity);
            }

            // The older related part fields stay in the definition but are never shown;
            // RelatedToEntity is edited instead.
            ret.UnVisibility.Add((int)myID.BottomObjType, true);
            ret.UnVisibility.Add((int)myID.BottomBeam, true);
            ret.UnVisibility.Add((int)myID.BottomPlate, true);

            bool b = true;
            basicPlateData.MyValidate(initialize, data, context, ret, ref b);

			bool b2 = true;
			// A weld message ends validation with false, before the visibility rules below are
			// applied.
			var messageErr = myWeld.MyValidate(initialize, data, context, ret, ref b2);
			if (messageErr != null)
			{
				ret.Message = messageErr;
				return false;
			}

            // Non-short-circuit or, after both sub-libraries have run; the data becomes the result
            // when either reports true.
            if (b2 | b )
                ret.ResData = data;

            if (!isDiaphragm)
            {
                // Center placement hides Delta. Other placements hide IncludeFirst, and Delta as
                // well while fewer than two ribs are requested, since one rib has no spacing.
                if (data.ReadEnum<PositionCode>((int)myID.PositionCode) == PositionCode.Center )
                {
                    ret.UnVisibility.Add((int)myID.Delta, true);
                } else
                {
                    ret.UnVisibility.Add((int)myID.IncludeFirst, true);
                    if (data.ReadInt((int)myID.NumberOfRibs) < 2)
                        ret.UnVisibility.Add((int)myID.Delta, true);
                }

                ret.UnVisibility.Add((int)myID.FirstRibAzimuth, true);
                ret.UnVisibility.Add((int)myID.RibAngle, true);
                ret.UnVisibility.Add((int)myID.RadialRibCount, true);
                ret.UnVisibility.Add((int)myID.IsLastRib, true);
            }
            else
            {
                // Diaphragm: the linear placement fields are hidden and the radial fields stay
                // visible.
                ret.UnVisibility.Add((int)myID.SidePlate, true);
                ret.UnVisibility.Add((int)myID.PlateSideCode, true);
                ret.UnVisibility.Add((int)myID.PositionCode, true);
                ret.UnVisibility.Add((int)myID.Offset, true);
                ret.UnVisibility.Add((int)myID.NumberOfRibs, true);
                ret.UnVisibility.Add((int)myID.Delta, true);
                ret.UnVisibility.Add((int)myID.IncludeFirst, true);
            }


            // D1 and D2 are shown only for the Rectangular shape.
            if (data.ReadEnum<PlateShapeCode>((int)myID.ShapeCode) != PlateShapeCode.Rectangular)
            {
                ret.UnVisibility.Add((int)myID.ShapeParam1, true);
                ret.UnVisibility.Add((int)myID.ShapeParam2, true);
            }

            return true;
        }

        /// <summary>
        /// Upgrades stored data written under an older global version. The steps run in this order:
        /// the version 3 radial change, the weld upgrade for any version, then the move to the
        /// single related entity selector.
        /// </summary>
        public override void VersionUpdate(
			LibItemData libData,
			int globalVersion)
        {
            if(globalVersion == 3)
            {
                // Only data at exactly version 3 has its radial rib count reduced by one; a stored
                // 4 becomes 3.
                int radialRibCount = libData.ReadInt((int)myID.RadialRibCount);
                radialRibCount--;
                libData.WriteInt((int)myID.RadialRibCount, radialRibCount);
            }
            //for others
            myWeld.VersionUpdate(libData, globalVersion);
            // Versions 4 through 16 get the related entity built from the older fields; version 3
            // does not, since both bounds are strict.
            if (globalVersion < 17 && globalVersion > 3) //update to version 17
            {
                UpdateToV17(libData);
            }
        }
        #endregion Cmd Actions

        #region Results
       /// <summary>
       /// Loads the item from a RibData command object, the reverse of ToCM.
       /// </summary>
       public override void FromCM(
            LibItemData libData,
            RibData cmdData,
            IConnectionEditorContext context)
        {

            basicPlateData.FromCM(libData, cmdData, context);
            // The bottom plate path fills both the older beam, plate and type fields and the
            // RelatedToEntity selector.
            LibCmdTools.WriteBeamOrPlateOperationId(libData, context, cmdData.BottomPlatePath, (int)myID.BottomBeam, (int)myID.BottomPlate, (int)myID.BottomObjType);
            LibCmdTools.WriteBeamOrPlateSelection(libData, context, cmdData.BottomPlatePath, (int)myID.RelatedToEntity, new SelectOpCmdWithFilterSwitchProp());

            // The side plate path is split into the member operation id and the plate id, stored
            // as SideMember and SidePlate.
            ConnectionTemplatesTools.ParsePlateOfBeam(cmdData.SidePlatePath, out var operationId, out var operationIdPlate);

            libData.WriteObject((int)myID.SideMember, new SelectOpCmdProp() { ActualId = operationId });
            libData.WriteObject((int)myID.SidePlate, new SelectOpCmdProp() { ActualId = operationIdPlate });

            libData.WriteDouble((int)myID.Width, cmdData.Width);
            libData.WriteDouble((int)myID.Height, cmdData.Height);
            libData.WriteDouble((int)myID.Offset, cmdData.Offset);

           
            libData.WriteEnum((int)myID.PositionCode, cmdData.Placement);
            libData.WriteEnum((int)myID.PlateSideCode, cmdData.SideCode);
            libData.WriteDouble((int)myID.Delta, cmdData.Delta);
            libData.WriteInt((int)myID.NumberOfRibs, cmdData.NumberOfRibs);

            libData.WriteEnum((int)myID.ShapeCode, cmdData.ShapeCode);
            libData.WriteDouble((int)myID.ShapeParam1, cmdData.ShapeParam1);
            libData.WriteDouble((int)myID.ShapeParam2, cmdData.ShapeParam2);

            // Only code 3 loads as included; any other code loads as false.
            bool includeFirst = cmdData.IncludeFirstCode == 3;
            libData.WriteBool((int)myID.IncludeFirst, includeFirst);

            libData.WriteDouble((int)myID.FirstRibAzimuth, cmdData.FirstRibAzimuth);
            libData.WriteDouble((int)myID.RibAngle, cmdData.RibAngle);
            libData.WriteInt((int)myID.RadialRibCount, cmdData.RadialRibCount);
            libData.WriteBool((int)myID.IsLastRib, cmdData.IsLastRib);

            // Weld values are loaded last by the shared weld sub-library.
            myWeld.FromCM(libData, cmdData.Weld, context);
        }

        /// <summary>
        /// Writes the item into a RibData command object; paths are rebuilt through the context
        /// from the stored operation and plate ids.
        /// </summary>
        public override void ToCM(
			RibData cmdData,
            LibItemData libData,
            IConnectionEditorContext context)
        {
            int operationId = libData.ReadObject<SelectOpCmdProp>((int)myID.SideMember).ActualId;
            int sidePlateId = libData.ReadObject<SelectOpCmdProp>((int)myID.SidePlate).ActualId;

            cmdData.SideMemberPath = LibCmdTools.GetBeamPath(operationId, context);
            cmdData.SidePlatePath = LibCmdTools.GetPlateOfBeamPath(operationId, sidePlateId, context);


            var selectedBottomPlate = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.RelatedToEntity);

            // The related entity's single ActualId is passed for both id arguments, and its part
            // type chooses between beam and plate.
            cmdData.BottomPlatePath = LibCmdTools.GetObjectPath(context, selectedBottomPlate.ActualId, selectedBottomPlate.ActualId, selectedBottomPlate.PartType);

            basicPlateData.ToCM(cmdData, libData, context);

            cmdData.Width = libData.ReadDouble((int)myID.Width);
            cmdData.Height = libData.ReadDouble((int)myID.Height);
            cmdData.Offset = libData.ReadDouble((int)myID.Offset);


            cmdData.Placement = libData.ReadEnum<PositionCode>((int)myID.PositionCode);
            cmdData.SideCode = libData.ReadEnum<PlateSideCode>((int)myID.PlateSideCode);
            cmdData.Delta = libData.ReadDouble((int)myID.Delta);
            cmdData.NumberOfRibs = libData.ReadInt((int)myID.NumberOfRibs);

            cmdData.ShapeCode = libData.ReadEnum<PlateShapeCode>((int)myID.ShapeCode);
            cmdData.ShapeParam1 = libData.ReadDouble((int)myID.ShapeParam1);
            cmdData.ShapeParam2 = libData.ReadDouble((int)myID.ShapeParam2);

            bool includeFirst = libData.ReadBool((int)myID.IncludeFirst);
            // RibData keeps IncludeFirst as a code: 3 when true, 0 when false.
            cmdData.IncludeFirstCode = includeFirst ? 3 : 0;

            cmdData.FirstRibAzimuth = libData.ReadDouble((int)myID.FirstRibAzimuth);
            cmdData.RibAngle = libData.ReadDouble((int)myID.RibAngle);
            cmdData.RadialRibCount = libData.ReadInt((int)myID.RadialRibCount);
            cmdData.IsLastRib = libData.ReadBool((int)myID.IsLastRib);

            // Weld values are written last by the shared weld sub-library.
            myWeld.ToCM(cmdData.Weld, libData, context);
        }

        /// <summary>
        /// Builds the RelatedToEntity selector from the older fields: its part type comes from
        /// BottomObjType, and its id from BottomBeam for a beam, otherwise from BottomPlate. The
        /// older fields are left as they were.
        /// </summary>
        public static void UpdateToV17(LibItemData libData)
        {
            SelectOpCmdProp beamId = libData.ReadObject<SelectOpCmdProp>((int)myID.BottomBeam);
            SelectOpCmdProp plateId = libData.ReadObject<SelectOpCmdProp>((int)myID.BottomPlate);
            RequiredPartType objType = libData.ReadEnum<RequiredPartType>((int)myID.BottomObjType);

            SelectOpCmdWithFilterSwitchProp sel = new SelectOpCmdWithFilterSwitchProp()
            {
                PartType = objType,
                ActualId = objType == RequiredPartType.Beam ? beamId.ActualId : plateId.ActualId
            };
            libData.WriteObject((int)myID.RelatedToEntity, sel);
        }

        #endregion Results
    }
}
