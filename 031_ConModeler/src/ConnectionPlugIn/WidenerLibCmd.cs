/*
 * Translates one widener operation between a parameter store keyed by integer ids (LibItemData)
 * and a ColumnWidenerData model. CreateMyDefine declares the parameters, and FromCM and ToCM copy
 * values between the model and those ids. InitializeOperation chooses the member and a related
 * beam or plate from the connection model, then calls CleanUpDefaultValues to write weld, plate
 * thickness and material defaults. MyValidate sets the selection filters and hides fields
 * according to the shape code. Two static sub-library instances, one for plate data and one for
 * welds, are shared by every instance and add, validate and convert their own parameters in the
 * same store.
 */
namespace ConModeler.ConnectionPlugIn
{
	using CI.ApplicationSettings.PreDesign;
	using CI.Common;
	using static GALVENO.Extension;
	using SyneLin.Common;
	using SyneLin.Connections.Commands;
	using SyneLin.Connections.Data;
	using SyneLin.Connections.Data.PlateEditor;
	using SyneLin.Connections.Model;
	using SyneLin.WsLib;
	using SyneLin.WsLibCssService;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using PartType = SyneLin.Connections.Data.PlateEditor.PartType;

	/// <summary>
	/// A library command whose stored parameters describe a widener on one connected member, tied
	/// to a related beam or plate, with an optional flange plate and welds.
	/// </summary>
	[System.Runtime.InteropServices.Guid("c95777e9-c5d6-4701-97ae-cc28a9bf7ad1")]
	public class WidenerLibCmd : LibCommandItem<ColumnWidenerData>
	{
		/// <summary>
		/// These values key every read and write on LibItemData in this class. The constants below
		/// are written by id without an enum member, so any new value here must not reuse them.
		/// </summary>
		public enum myID
		{
			/// <summary>
			/// hlavní ID skupiny se není třeba tolik bát ale když je mají underlying commands tak je ID konfligují
			/// Id musí být unikátní v hierarchi
			/// </summary>
			MainGroup = 0,
			Beam = 1,
			BottomObjType = 2,
			BottomBeam = 3,
			BottomPlate = 4,
			Width = 5,
			Height = 6,
			Offset = 7,
			ShapeCode = 8,
			PositionCode = 9,
			PartsCode = 10,
			ShapeParam1 = 11,
			ShapeParam2 = 12,
			FlangeThickness = 13,
			FlangeWidth = 14,
			FlangePlateData = 15,
			RelatedToEntity = 16,
		}

		/// <summary>
		/// Ids used directly by CleanUpDefaultValues and VersionUpdate for the weld, plate
		/// material, plate thickness and plate editor entries.
		/// </summary>
		private const int weldDataId = 105;
		private const int plateMaterialId = 150;
		private const int plateThicknessId = 151;
		private const int plateEditorDataId = 152;

		/// <summary>
		/// Built once in the static constructor and shared by all instances, so they must keep no
		/// per-operation state between calls.
		/// </summary>
		static PlateDataSubLib basicPlateData;
		static WeldSubLibCmd myWeld;

		static WidenerLibCmd()
		{
			myWeld = new WeldSubLibCmd();
			basicPlateData = new PlateDataSubLib(0);
		}

		/// <summary>
		/// A units provider is created only when none is set yet, so an existing one is kept.
		/// </summary>
		public WidenerLibCmd(IConnectionEditorContextProvider contextProvider) : base(contextProvider)
		{
			if (myUnitsProvider is null)
			{
				myUnitsProvider = new UnitsProvider();
			}
		}

		/// <summary>
		/// Width, depth, D1, D2 and flange width get their defaults by passing raw lengths of 0.05,
		/// 0.08 and 0.02 through GetClosestDefaultSize with the context's rounding preference.
		/// BottomObjType, BottomBeam and BottomPlate are still declared so that older stored data
		/// can be read and migrated by UpdateToV17.
		/// </summary>
		internal override void CreateMyDefine(LibItemDefine def)
		{
			PreferredRounding preferredRounding = myContextProvider.ActualContext.Rounding;
			def.AddGroupe((int)myID.MainGroup, Properties.Resources.CmdName_WidenersHeader, string.Empty);
			def.AddObject((int)myID.Beam, Properties.Resources.Cmd_Member, Properties.Resources.Cmd_Wid_MemTT, new SelectOpCmdProp());
			// depricated
			def.AddObject((int)myID.BottomBeam, Properties.Resources.Cmd_RelatedItem, Properties.Resources.Cmd_Wid_RelatedItemTT, new SelectOpCmdProp());
			// Legacy field. MyValidate always hides it, and its value is merged into
			// RelatedToEntity.
			def.AddObject((int)myID.BottomPlate, Properties.Resources.Cmd_RelatedItem, Properties.Resources.Cmd_Wid_RelatedItemTT, new SelectOpCmdProp());
			def.AddEnum((int)myID.BottomObjType, Properties.Resources.Cmd_RelatedObjType, Properties.Resources.Cmd_RelatedObjTypeTT, RequiredPartType.Beam, LibCmdDefines.ConnectionPartBeamPlateDefine);
			// Nová proměnná volby entity
			def.AddObject((int)myID.RelatedToEntity, Properties.Resources.Cmd_RelatedItem, Properties.Resources.Cmd_Wid_RelatedItemTT,
				new SelectOpCmdWithFilterSwitchProp
				{ PartType = RequiredPartType.Beam },
				lstTypes: DataSerializer.WriteBIN(LibCmdDefines.ConnectionPartBeamPlateLst, typeof(RequiredPartTypeDescritionArray)));

			// The plate sub-library adds its own parameters here for the Widener part type.
			basicPlateData.AddMyDefine(def, PartType.Widener, myContextProvider.ActualContext, myUnitsProvider);

			def.AddEnum((int)myID.PartsCode, Properties.Resources.Cmd_CssParts, Properties.Resources.Cmd_Wid_CssPartsTT, ConnectionPartType.Top, LibCmdDefines.WidenerAllowedPartsDefine);
			def.AddEnum((int)myID.PositionCode, Properties.Resources.LocationCaption, Properties.Resources.Cmd_Wid_LocationTT, PositionCode.Both, LibCmdDefines.FrontRearBothDefine);

			def.AddDouble((int)myID.Width, Properties.Resources.Cmd_Width, Properties.Resources.Cmd_WidthTT,
				CI.Common.DefaultSizeHelper.GetClosestDefaultSize(0.05, preferredRounding), TypeUnit.Length);
			def.AddDouble((int)myID.Height, Properties.Resources.Cmd_Depth, Properties.Resources.Cmd_DepthTT,
				CI.Common.DefaultSizeHelper.GetClosestDefaultSize(0.08, preferredRounding), TypeUnit.Length);
			def.AddDouble((int)myID.Offset, Properties.Resources.OffsetCaption, string.Empty, 0, TypeUnit.Length);
			def.AddEnum((int)myID.ShapeCode, Properties.Resources.ShapeCaption, Properties.Resources.Cmd_Wid_ShapeTT, PlateShapeCode.Polygon, LibCmdDefines.WidenerShapeCodeDefine);
			def.AddDouble((int)myID.ShapeParam1, Properties.Resources.Cmd_Dimension_D1, Properties.Resources.Cmd_Dimension_D1TT,
				CI.Common.DefaultSizeHelper.GetClosestDefaultSize(0.02, preferredRounding), TypeUnit.Length);
			def.AddDouble((int)myID.ShapeParam2, Properties.Resources.Cmd_Dimension_D2, Properties.Resources.Cmd_Dimension_D1TT,
				CI.Common.DefaultSizeHelper.GetClosestDefaultSize(0.02, preferredRounding), TypeUnit.Length);
			// Flange thickness is stored as a plate section object, not a double. FromCM rebuilds
			// it from a millimetre string.
			def.AddObject((int)myID.FlangeThickness, Properties.Resources.FlangeThickness, Properties.Resources.Cmd_Wid_FlangeThicknessTT, SimpleCssFactory.Plate_T("0"), true, TypeUnit.Length);
			def.AddDouble((int)myID.FlangeWidth, Properties.Resources.FlangeWidth, Properties.Resources.Cmd_Wid_FlangeWidth, CI.Common.DefaultSizeHelper.GetClosestDefaultSize(0.05, preferredRounding), TypeUnit.Length);

			myWeld.AddMyDefine(def, WeldTypeCode.DoubleFillet, Properties.Resources.AllWelds, Properties.Resources.AllWeldsTT, false, myContextProvider.ActualContext);
			// The default plate editor entry is empty and marked as SegmentPart. FromCM and ToCM
			// look for that part type in ShapeData.
			def.AddObject((int)myID.FlangePlateData, Properties.Resources.PlateEditor, string.Empty,
				new PlateEditorData()
				{
					PartType = PartType.SegmentPart,
					Operations = new List<object>(),
					CountEdge = 0,
					IsWeldEdge = false
				});
		}

		/// <summary>
		/// Nothing is written unless the member selected in Beam is found among this operation's
		/// beams and has at least one plate. With cleanup set, the widener plate and its welds in
		/// the model are changed as well as the stored values. With cleanup false, only the
		/// unit-based defaults are written.
		/// </summary>
		public override void CleanUpDefaultValues(LibItemData libData, IConnectionEditorContext context, IPDSettings pDSettings, bool cleanup = true)
		{
			var connectionData = context?.DataWs;
			if (connectionData is null)
			{
				return;
			}

			// Fallback defaults differ by unit system. Imperial uses a thickness of 0.75 × 0.0254
			// = 0.01905 and a weld size of 0.25 × 0.0254 = 0.00635. Metric uses 0.015 and 0.004.
			bool isImperial = pDSettings.PreferredRounding == PreferredRounding.Imperial;

			double shapeParam2Default = isImperial ? 0.75 * 0.0254 : 0.015;
			double widWeldSize = isImperial ? 0.25 * 0.0254 : 0.004;
			WeldDataCmdProp.WeldTypeCode actWeldType = WeldDataCmdProp.WeldTypeCode.DoubleFillet;
			int currentOperationId = GetOperationID(libData);
			var beams = context.ConnectionModel.Beams.Values.Where(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId)).ToList();
			var beam = libData.ReadObject<SelectOpCmdProp>((int)myID.Beam);
			var cbeam = beams.Find(b => b.OperationId == beam.ActualId);
			// This plate of the member is used for the weld, and as the material source whenever
			// no widener plate of this operation exists.
			IPlate resPlate = cbeam?.Plates.Values.FirstOrDefault();
			if (resPlate is object)
			{
				IPlate plt = null;
				if (cleanup)
				{
					plt = context.ConnectionModel.AllPlates?.Values?.FirstOrDefault(p => p.OperationId == currentOperationId && p.PartType == ConnectionPartType.Widener);
					// The weld size is recalculated from the welds tied to this operation and
					// plate, and the result is applied to every one of those welds.
					var relatWelds = ConnectedBeamTools.GetWeldsForOperationAndMember(context.ConnectionModel, currentOperationId, plt).Item1;
					(double currWeldSize, double currPlatethick) = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, relatWelds);
					widWeldSize = currWeldSize;
					relatWelds?.ForEach(w => w.Size = widWeldSize);
					IWeld wel = relatWelds?.FirstOrDefault();
					// The weld type is taken from the first weld only when its numeric value is a
					// defined WeldDataCmdProp.WeldTypeCode. If there is no weld, or the type is
					// not defined, the size is set to 0 and the type to NotSpecified.
					if (wel is object && Enum.IsDefined(typeof(WeldDataCmdProp.WeldTypeCode), (int)wel.WeldType))
					{
						actWeldType = wel.WeldType;
					}
					else
					{
						widWeldSize = 0;
						actWeldType = WeldDataCmdProp.WeldTypeCode.NotSpecified;
					}
					// A widener plate with a nonzero thickness gives the default, rounded with
					// direction "up" to the plate-thickness precision. That rounded value is then
					// written back to the plate so the model and the stored thickness agree.
					shapeParam2Default = plt is object && plt.Thickness != 0 ? CI.Mathematics.Rounding.Mround2(plt.Thickness, pDSettings.PrecisionRoundingPltThickness, "up") : isImperial ? 0.75 * 0.0254 : 0.015;
					if (plt is object)
					{
						plt.Thickness = shapeParam2Default;
					}
				}

				libData.WriteWeld(actWeldType, widWeldSize, plt ?? resPlate, connectionData, weldDataId);
				libData.WritePlateThickness(shapeParam2Default, plateThicknessId);
				libData.WriteMaterial(plt?.Material ?? resPlate.Material, plateMaterialId);
			}
		}
		public override void InitializeOperation(LibItemData libData, ConnectionCmdData cmdData, IConnectionEditorContext context, IPDSettings pDSettings)
		{
			var precPlat = pDSettings.PrecisionRoundingPlate;
			var precGrid = pDSettings.PrecisionRoundingBoltGrid;
			var precThick = pDSettings.PrecisionRoundingPltThickness;
			var precWeld = pDSettings.PrecisionRoundingWeld;

			// Only beams that pass CheckBeamOperationId for this operation are candidates for the
			// member and the related entity.
			int currentOperationId = GetOperationID(libData);
			var beams = context.ConnectionModel.Beams.Values.Where(b => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId)).ToList();

			// preference k bar, který je označen jako ended, je mi to jedno jestli je označen jako začátek či konec
			SelectOpCmdProp beam = libData.ReadObject<SelectOpCmdProp>((int)myID.Beam);
			// Both lists are ordered by OperationId, so "first" means the lowest id. The member is
			// the first ended beam, otherwise the first continuous beam, and otherwise the stored
			// id is left unchanged.
			var endedBeams = beams.Where(b => !ConnectedBeamTools.IsContinuous(b)).OrderBy(x => x.OperationId);
			var firstended = endedBeams.FirstOrDefault();

			var continuousBeams = beams.Where(b => ConnectedBeamTools.IsContinuous(b)).OrderBy(x => x.OperationId);
			var firstContinuous = continuousBeams.FirstOrDefault();

			if (firstended is object)
			{
				beam.ActualId = firstended.OperationId;
			}
			else if (firstContinuous is object)
			{
				beam.ActualId = firstContinuous.OperationId;
			}

			libData.WriteObject((int)myID.Beam, new SelectOpCmdProp { ActualId = beam.ActualId });
			var onlyBeam = beams.Find(b => b.OperationId == beam.ActualId);

			var nFilter = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.RelatedToEntity);
			// With a single beam, the related entity is the first plate in the model that is not
			// one of that beam's plates, as long as it has no Assembly. Only in that case does the
			// filter switch to Plate. Otherwise the related entity falls back to that same beam.
			if (beams.Count == 1)
			{
				var plate  = context.ConnectionModel.AllPlates.Where(plt => !onlyBeam.Plates.Values.Contains(plt.Value)).FirstOrDefault().Value;
				// prebiju staré ID
				if (plate is object && plate?.Assembly is null)
				{
					nFilter.ActualId = plate.OperationId;
					nFilter.PartType = RequiredPartType.Plate;
				}
				else if (firstended is object)
				{
					nFilter.ActualId = firstended.OperationId;
				}
				else if (firstContinuous is object)
				{
					nFilter.ActualId = firstContinuous.OperationId;
				}
			}
			else
			{
				// With several beams, the related entity is never the member itself. For example,
				// ended beams 2 and 5 with no continuous beams give member 2 and related 5. Ended
				// beam 2 with continuous beam 4 gives member 2 and related 4.
				if (beam.ActualId == firstended?.OperationId)
				{
					if(continuousBeams.Any())
						nFilter.ActualId = firstContinuous?.OperationId ?? nFilter.ActualId;
					else
						nFilter.ActualId = endedBeams.First(b => b.OperationId != firstended.OperationId)?.OperationId ?? nFilter.ActualId;
				}
				else if (beam.ActualId == firstContinuous?.OperationId)
				{
					// When there are no ended beams, continuous beams 3 and 7 give member 3 and
					// related 7. A single continuous beam falls back to the first ended beam, or
					// else keeps the stored id.
					if (continuousBeams.Count() > 1)
					{
						nFilter.ActualId = continuousBeams.First(b => b.OperationId != firstContinuous.OperationId)?.OperationId ?? nFilter.ActualId;
					}
					else
					{// Zůstala pouze jedna tahová může být pouze jediná
						nFilter.ActualId = firstended?.OperationId ?? nFilter.ActualId;
					}
				}
			}

			// The stored object carries only the id. The part type chosen above is used just for
			// building the path, and WriteBeamOrPlateSelection then rewrites the selection from
			// that path.
			libData.WriteObject((int)myID.RelatedToEntity, new SelectOpCmdWithFilterSwitchProp { ActualId = nFilter.ActualId });
			var relatedPath = "";
			if (nFilter.PartType == RequiredPartType.Beam)
			{
				relatedPath = LibCmdTools.GetBeamPath(libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.RelatedToEntity).ActualId, context);
			}
			else if (nFilter.PartType == RequiredPartType.Plate)
			{
				relatedPath = LibCmdTools.GetPlatePath(libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.RelatedToEntity).ActualId, context);
			}

			LibCmdTools.WriteBeamOrPlateSelection(libData, context, relatedPath, (int)myID.RelatedToEntity, new SelectOpCmdWithFilterSwitchProp());

			// Called with cleanup false, so defaults are written without changing any weld or
			// plate in the model.
			CleanUpDefaultValues(libData, context, pDSettings, false);
		}

		internal override bool MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret)
		{
			SelectOpCmdProp beam = data.ReadObject<SelectOpCmdProp>((int)myID.Beam);
			int currentOperationId = GetOperationID(data);
			if (beam.ActualId == 0)
			{
				beam.ActualId = context.DataWs.Beams.First().Value.Id;
			}
			SelectOpCmdWithFilterSwitchProp objType = data.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.RelatedToEntity);


			// When initializing a model that contains a TppPlateSegment plate, the related entity
			// is switched to be chosen from plates.
			if (initialize && context.ConnectionModel is object)
			{
				if (context.ConnectionModel.Parts.Values.OfType<IPlate>().FirstOrDefault(p => p.PartType == SyneLin.Connections.Model.ConnectionPartType.TppPlateSegment) is object)
				{
					objType.PartType = RequiredPartType.Plate;
				}
			}
			if (objType.PartType == RequiredPartType.Beam)
			{
				LibCmdTools.SetFilterForBeam(data, context, currentOperationId, ret, objType, (int)myID.RelatedToEntity, false);
			}
			else
			{
				LibCmdTools.SetFilterForPlate(data, context, currentOperationId, ret, objType, (int)myID.RelatedToEntity);
			}

			// The member can be any beam in the connection model, listed by OperationId and name.
			var valRet = FilterSelectOpCmdProp.Default;
			valRet.List.AddRange(context.ConnectionModel.Beams.Values.Select(b => new FilterSelectOpCmdProp.Rec() { Id = b.OperationId, Name = b.Name, EntityType = DataContract.EntityType.ConnectedBeam }));
			ret.SetFiltering((int)myID.Beam, valRet); // beamy filtruju
			data.WriteObject((int)myID.Beam, beam);// zapisuji back neplatnou hodnotu id

			// The three legacy related-item fields are always hidden. RelatedToEntity replaces
			// them.
			ret.UnVisibility.Add((int)myID.BottomObjType, true);
			ret.UnVisibility.Add((int)myID.BottomBeam, true);
			ret.UnVisibility.Add((int)myID.BottomPlate, true);
			// Platový editor nemá dostupný kontext jiných parametrů dikitnu.
			bool plateDataReadOnly = true;
			basicPlateData.MyValidate(initialize, data, context, ret, ref plateDataReadOnly);
			bool weldDataReadOnly = true;
			// A message from the weld sub-library fails validation straight away, before the
			// shape-dependent checks run.
			String validateMsg = myWeld.MyValidate(initialize, data, context, ret, ref weldDataReadOnly);
			if (validateMsg != null)
			{
				ret.Message = validateMsg;
				return false;
			}
			// When the weld validation leaves the read-only flag set, the data is returned as the
			// result data.
			if (weldDataReadOnly)
			{
				ret.ResData = data;
			}

			ret.UnVisibility.Add((int)myID.FlangePlateData, true);
			ret.UnVisibility.Add((int)myID.Offset, true);
			PlateShapeCode mShapeCode = data.ReadEnum<PlateShapeCode>((int)myID.ShapeCode);
			// D1 and D2 are shown only for HorizontalStiffener. Flange thickness and width are
			// shown only when the shape code has the UseBasicPlate bit set, and only then is the
			// thickness checked.
			if (mShapeCode != PlateShapeCode.HorizontalStiffener)
			{
				ret.UnVisibility.Add((int)myID.ShapeParam1, true);
				ret.UnVisibility.Add((int)myID.ShapeParam2, true);
			}
			if ((mShapeCode & PlateShapeCode.UseBasicPlate) == 0)
			{
				ret.UnVisibility.Add((int)myID.FlangeThickness, true);
				ret.UnVisibility.Add((int)myID.FlangeWidth, true);
			}
			else
			{
				validateMsg = PlateDataSubLib.ValidatePlateThickness(data.ReadObject<PlateMprlData>((int)myID.FlangeThickness).Thickness, myUnitsProvider);
				if (!string.IsNullOrEmpty(validateMsg))
				{
					ret.Message = validateMsg;
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Weld data is migrated first. Stored versions below 8 get their plate editor entry
		/// relabelled as Widener. Versions 8 to 16 get the related-item fields merged by
		/// UpdateToV17.
		/// </summary>
		public override void VersionUpdate(LibItemData libData, int globalVersion)
		{
			myWeld.VersionUpdate(libData, globalVersion);
			if (globalVersion < 8)
			{
				PlateEditorData plateEditorData = libData.ReadObject<PlateEditorData>(plateEditorDataId);
				if (plateEditorData is object)
				{
					plateEditorData.PartType = PartType.Widener;
					libData.WriteObject(plateEditorDataId, plateEditorData);
				}
			}
			if (globalVersion < 17 && globalVersion > 7)
			{
				UpdateToV17(libData);
			}
		}

		/// <summary>
		/// Both the legacy fields and RelatedToEntity are filled from ConnectedPlatePath, so either
		/// storage form reads back the same selection.
		/// </summary>
		public override void FromCM(LibItemData libData, ColumnWidenerData cmdData, IConnectionEditorContext context)
		{
			basicPlateData.FromCM(libData, cmdData, context);
			libData.WriteObject((int)myID.Beam, new SelectOpCmdProp { ActualId = ParseBeamPath(cmdData.ColumnPath, context) });
			LibCmdTools.WriteBeamOrPlateOperationId(libData, context, cmdData.ConnectedPlatePath, (int)myID.BottomBeam, (int)myID.BottomPlate, (int)myID.BottomObjType);
			LibCmdTools.WriteBeamOrPlateSelection(libData, context, cmdData.ConnectedPlatePath, (int)myID.RelatedToEntity, new SelectOpCmdWithFilterSwitchProp());

			libData.WriteDouble((int)myID.Width, cmdData.Width);
			libData.WriteDouble((int)myID.Height, cmdData.Height);
			libData.WriteDouble((int)myID.Offset, cmdData.Offset);

			libData.WriteEnum((int)myID.PositionCode, cmdData.PositionCode);
			libData.WriteEnum((int)myID.PartsCode, (ConnectionPartType)cmdData.SegmentPartCode);

			libData.WriteEnum((int)myID.ShapeCode, cmdData.WidenerShapeCode);
			// ShapeParam1 and ShapeParam2 mean different things depending on the UseBasicPlate
			// bit. Without it they are D1 and D2. With it they are flange thickness and flange
			// width. The thickness is scaled by 1000 and formatted with two decimals, so 0.012
			// becomes "12.00".
			if ((cmdData.WidenerShapeCode & PlateShapeCode.UseBasicPlate) == 0)
			{
				libData.WriteDouble((int)myID.ShapeParam1, cmdData.ShapeParam1);
				libData.WriteDouble((int)myID.ShapeParam2, cmdData.ShapeParam2);
			}
			else
			{
				libData.WriteObject((int)myID.FlangeThickness, SimpleCssFactory.Plate_T((cmdData.ShapeParam1 * 1000).ToString("F2")));
				libData.WriteDouble((int)myID.FlangeWidth, cmdData.ShapeParam2);
			}

			myWeld.FromCM(libData, cmdData.Weld, context);

			// The first SegmentPart entry in ShapeData is used. If there is none, the default
			// editor data is relabelled as SegmentPart.
			PlateEditorData plateEditorData = null;
			if (cmdData.ShapeData != null)
			{
				plateEditorData = cmdData.ShapeData.FirstOrDefault(x => x.PartType == PartType.SegmentPart);
			}
			if (plateEditorData is null)
			{
				plateEditorData = PlateEditorData.Default;
				plateEditorData.PartType = PartType.SegmentPart;
			}
			libData.WriteObject((int)myID.FlangePlateData, plateEditorData);
		}

		/// <summary>
		/// This mirrors FromCM. The related path is resolved from the single RelatedToEntity
		/// selection and its part type, not from the legacy fields.
		/// </summary>
		public override void ToCM(ColumnWidenerData cmdData, LibItemData libData, IConnectionEditorContext context)
		{
			cmdData.ColumnPath = LibCmdTools.GetBeamPath(libData.ReadObject<SelectOpCmdProp>((int)myID.Beam).ActualId, context);
			var nFilter = libData.ReadObject<SelectOpCmdWithFilterSwitchProp>((int)myID.RelatedToEntity);
			cmdData.ConnectedPlatePath = LibCmdTools.GetObjectPath(context, nFilter.ActualId, nFilter.ActualId, nFilter.PartType);

			basicPlateData.ToCM(cmdData, libData, context);
			cmdData.Width = libData.ReadDouble((int)myID.Width);
			cmdData.Height = libData.ReadDouble((int)myID.Height);
			cmdData.Offset = libData.ReadDouble((int)myID.Offset);

			cmdData.PositionCode = libData.ReadEnum<PositionCode>((int)myID.PositionCode);
			cmdData.SegmentPartCode = (int)libData.ReadEnum<ConnectionPartType>((int)myID.PartsCode);

			cmdData.WidenerShapeCode = libData.ReadEnum<PlateShapeCode>((int)myID.ShapeCode);
			// When UseBasicPlate is set, ShapeParam1 takes the thickness of the stored plate
			// object, which is the counterpart of the millimetre string written in FromCM.
			if ((cmdData.WidenerShapeCode & PlateShapeCode.UseBasicPlate) == 0)
			{
				cmdData.ShapeParam1 = libData.ReadDouble((int)myID.ShapeParam1);
				cmdData.ShapeParam2 = libData.ReadDouble((int)myID.ShapeParam2);
			}
			else
			{
				cmdData.ShapeParam1 = libData.ReadObject<PlateMprlData>((int)myID.FlangeThickness).Thickness;
				cmdData.ShapeParam2 = libData.ReadDouble((int)myID.FlangeWidth);
			}

			myWeld.ToCM(cmdData.Weld, libData, context);

			PlateEditorData plateEditorData = libData.ReadObject<PlateEditorData>((int)myID.FlangePlateData);
			// The editor data is appended to whatever ShapeData already holds.
			cmdData.ShapeData.Add(plateEditorData);
		}

		/// <summary>
		/// Merges the three legacy fields into one selection. The stored object type decides which
		/// legacy id is kept: the BottomBeam id for Beam, and the BottomPlate id for any other
		/// type.
		/// </summary>
		internal static void UpdateToV17(LibItemData libData)
		{
			SelectOpCmdProp SelectBeamData = libData.ReadObject<SelectOpCmdProp>((int)myID.BottomBeam);
			SelectOpCmdProp SelectPlateData = libData.ReadObject<SelectOpCmdProp>((int)myID.BottomPlate);
			RequiredPartType requiredPartType = libData.ReadEnum<RequiredPartType>((int)myID.BottomObjType);
			SelectOpCmdWithFilterSwitchProp newSelectData =
				new SelectOpCmdWithFilterSwitchProp()
				{
					PartType = requiredPartType,
					ActualId = requiredPartType == RequiredPartType.Beam ? SelectBeamData.ActualId : SelectPlateData.ActualId
				};
			libData.WriteObject((int)myID.RelatedToEntity, newSelectData);
		}
	}
}
