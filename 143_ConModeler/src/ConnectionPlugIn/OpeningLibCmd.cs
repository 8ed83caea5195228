/*
 * Defines a library command that edits an opening cut into a member's plate. It declares the
 * editable properties, shows or hides them according to the opening shape, range-checks them, and
 * copies them to and from PlateOpeningData. The numbers passed to the define, read and write calls
 * match the values of the myID enum, so the enum order has to stay fixed. CleanUpDefaultValues and
 * InitializeOperation fill the stiffener and weld defaults from the selected plate. The stiffener
 * weld fields come from one static WeldSubLibCmd shared by every instance, which is called
 * alongside this command's own define, validate, upgrade and conversion steps.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using GALVENO;
using CI.ApplicationSettings.PreDesign;
using CI.Common;
using CI.Mathematics;
using GALVENO.StructModel.Libraries.CrossSection;
using Connections;
using Connections.RequestData;
using ConModeler.Properties;
using SyneLin.Common;
using SyneLin.Connections;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.WsCommon.PrideZa.WsBasicTypes;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;

namespace ConModeler.ConnectionPlugIn
{
	[Guid("041ca0f5-7c16-44d2-840a-5b21d550b54f")]
	public class OpeningLibCmd : LibCommandItem<PlateOpeningData>
	{
		/// <summary>
		/// Each member's value is the property ID used with libData and ret.UnVisibility. Inserting
		/// or reordering members would shift those IDs and also the Skip(12).Take(4) slice in the
		/// static constructor.
		/// </summary>
		public enum myID
		{
			MainGroup,
			Member,
			Plate,
			ShapeCode,
			ShapeParam1,
			ShapeParam2,
			RelativePointCode,
			OffsetX,
			OffsetY,
			ShapeDiameterParam,
			ShapeRectRoundingsParam,
			OpeningStiffener,
			OpeningStiffenerWidth,
			OpeningStiffenerThickness,
			OpeningStiffenerMaterialName,
			OpeningStiffenerEdgeIndexes,
			Rotation,
			PositionCode,
			ShapeParam11,
			ShapeParam12,
			ShapeParam13,
			ShapeParam14,
			ShapeParam21,
			PlateEntity
		}

		/// <summary>
		/// Shared by all instances of this command. It owns the weld sub-properties, so its define,
		/// validate, version and conversion calls run next to this command's own.
		/// </summary>
		private static WeldSubLibCmd openingStiffenerWeldData;

		/// <summary>
		/// Stiffener width, thickness, material and edge-index IDs (12 to 15), which are hidden
		/// together whenever no stiffener applies.
		/// </summary>
		private static readonly myID[] stiffenerEnums;

		static OpeningLibCmd()
		{
			openingStiffenerWeldData = new WeldSubLibCmd();
			IEnumerable<myID> values = Enum.GetValues(typeof(myID)).Cast<myID>();
			// Enum.GetValues returns members sorted by value, so skipping 12 and taking 4 yields
			// OpeningStiffenerWidth through OpeningStiffenerEdgeIndexes.
			stiffenerEnums = values.Skip(12).Take(4).ToArray();
		}

		public OpeningLibCmd(IConnectionEditorContextProvider contextProvider)
			: base(contextProvider, null)
		{
			// Keeps any provider that the base constructor already set and creates one only when
			// none exists.
			if (myUnitsProvider == null)
			{
				myUnitsProvider = new UnitsProvider();
			}
		}

		public override void CreateMyDefine(LibItemDefine def)
		{
			PreferredRounding preferredRounding = myContextProvider.ActualContext.Rounding;
			CultureInfo invariantCulture = CultureInfo.InvariantCulture;
			// Text defaults are snapped to the preferred rounding and then formatted with two
			// decimals in the invariant culture, so the decimal separator is a period whatever the
			// user's culture.
			string dogBoneWidth1 = DefaultSizeHelper.GetClosestDefaultSize(0.14, preferredRounding).ToString("F2", invariantCulture);
			string dogBoneWidth2 = DefaultSizeHelper.GetClosestDefaultSize(0.03, preferredRounding).ToString("F2", invariantCulture);
			string notchWidth = DefaultSizeHelper.GetClosestDefaultSize(0.08, preferredRounding).ToString("F2", invariantCulture);
			string dogBoneDepth = DefaultSizeHelper.GetClosestDefaultSize(0.02, preferredRounding).ToString("F2", invariantCulture);
			string notchDepth = DefaultSizeHelper.GetClosestDefaultSize(0.04, preferredRounding).ToString("F2", invariantCulture);
			def.AddGroupe(0, SyneLin.Connections.Properties.Resources.CmdName_OpeningHeader);
			// IDs 1 and 2 are the older separate member and plate selectors. MyValidate always
			// hides them, and UpdateToV17 folds them into the combined selection at ID 23.
			def.AddObject<SelectOpCmdProp>(1, Resources.Cmd_Member, Resources.Cmd_Opening_MemTT, new SelectOpCmdProp(), b: true, SyneLin.Common.TypeUnit.NotSpecified);
			def.AddObject<SelectOpCmdProp>(2, Resources.Cmd_CssPart, Resources.Cmd_Opening_CssPartTT, new SelectOpCmdProp(), b: true, SyneLin.Common.TypeUnit.NotSpecified);
			def.AddObject<SelectOpCmdWithFilterSwitchProp>(23, Resources.Cmd_CssPart, Resources.Cmd_Opening_CssPartTT, new SelectOpCmdWithFilterSwitchProp
			{
				PartType = RequiredPartType.Beam
			}, b: true, SyneLin.Common.TypeUnit.NotSpecified, DataSerializer.WriteBIN(LibCmdDefines.BeamPlateLst, typeof(RequiredPartTypeDescritionArray)));
			def.AddEnum<PlateShapeCode>(3, Resources.ShapeCaption, Resources.Cmd_Opening_ShapeTT, PlateShapeCode.Ellipse, LibCmdDefines.ShapeCodePlateOpeningDefine);
			def.AddEnum<PositionCode>(17, Resources.LocationCaption, string.Empty, PositionCode.Front, LibCmdDefines.FrontRearBothDefine);
			def.AddDouble(4, Resources.Cmd_Width, Resources.Cmd_Opening_WidthTT, DefaultSizeHelper.GetClosestDefaultSize(0.05, preferredRounding), SyneLin.Common.TypeUnit.UnitLength);
			// The dog-bone width holds two space-separated numbers. TryParseNotchValue requires
			// only the first of them to be above zero.
			def.AddString(18, Resources.Cmd_Opening_Notch_Width, Resources.Cmd_Opening_DogBone_WidthTT, $"{dogBoneWidth1} {dogBoneWidth2}", SyneLin.Common.TypeUnit.UnitLength, "ConModeler ConModeler.ConnectionPlugIn.View.PointStringConverter", "NoFormat");
			// The notch width and depth default to a pair whose second value is 0. Validation
			// accepts this because only the first number must exceed zero.
			def.AddString(20, Resources.Cmd_Opening_Notch_Width, Resources.Cmd_Opening_Notch_WidthTT, $"{notchWidth} 0", SyneLin.Common.TypeUnit.UnitLength, "ConModeler ConModeler.ConnectionPlugIn.View.PointStringConverter", "NoFormat");
			def.AddDouble(5, Resources.Cmd_Depth, Resources.Cmd_Opening_DepthTT, DefaultSizeHelper.GetClosestDefaultSize(0.05, preferredRounding), SyneLin.Common.TypeUnit.UnitLength);
			def.AddString(19, Resources.Cmd_Depth, Resources.Cmd_Opening_DogBone_DepthTT, dogBoneDepth, SyneLin.Common.TypeUnit.UnitLength, "ConModeler ConModeler.ConnectionPlugIn.View.PointStringConverter", "NoFormat");
			def.AddString(21, Resources.Cmd_Opening_Notch_Depth, Resources.Cmd_Opening_Notch_DepthTT, $"{notchDepth} 0", SyneLin.Common.TypeUnit.UnitLength, "ConModeler ConModeler.ConnectionPlugIn.View.PointStringConverter", "NoFormat");
			def.AddInt(22, Resources.Cmd_Opening_Nsides, Resources.Cmd_Opening_NsidesTT, 6);
			def.AddDouble(9, Resources.Cmd_Diameter, Resources.Cmd_DiameterTT, DefaultSizeHelper.GetClosestDefaultSize(0.1, preferredRounding), SyneLin.Common.TypeUnit.UnitLength);
			def.AddDouble(10, Resources.Cmd_RoundingRadius, Resources.Cmd_RoundingRadiusTT, 0.0, SyneLin.Common.TypeUnit.UnitLength);
			def.AddDouble(7, Resources.Cmd_Opening_PosX, Resources.Cmd_OffsetX_DepthTT, DefaultSizeHelper.GetClosestDefaultSize(0.2, preferredRounding), SyneLin.Common.TypeUnit.UnitLength);
			def.AddDouble(8, Resources.Cmd_Opening_Excentricity, Resources.Cmd_OffsetY_DepthTT, 0.0, SyneLin.Common.TypeUnit.UnitLength);
			def.AddDouble(16, Resources.Cmd_Opening_Rotation, Resources.Cmd_Opening_RotationTT, 0.0, SyneLin.Common.TypeUnit.UnitRotation);
			def.AddBool(11, Resources.Cmd_Opening_Stiffener, Resources.Cmd_Opening_StiffenerTT, setDefault: false);
			def.AddObject<MatOpCmdProp>(14, Resources.MaterialCaption, Resources.Cmd_Plt_MaterialTT, new MatOpCmdProp
			{
				Filter = MaterialType.Plate,
				DefaultValue = true
			}, b: true, SyneLin.Common.TypeUnit.NotSpecified);
			def.AddDouble(13, Resources.ThicknessCaption, Resources.Cmd_Opening_StiffenerThicknessTT, 0.0, SyneLin.Common.TypeUnit.UnitLength);
			def.AddDouble(12, Resources.Cmd_Opening_StiffenerWidth, Resources.Cmd_Opening_StiffenerWidthTT, DefaultSizeHelper.GetClosestDefaultSize(0.05, preferredRounding), SyneLin.Common.TypeUnit.UnitLength);
			// "*" is the default edge selection; ParseIndexes turns it into the single entry -1.
			def.AddString(15, "Opening edges", "Indexes of edges of opening, use * for all.", "*", SyneLin.Common.TypeUnit.NotSpecified);
			// Appends the stiffener weld sub-properties to the same define, with double fillet as
			// the default weld type.
			openingStiffenerWeldData.AddMyDefine(def, WeldDataCmdProp.WeldTypeCode.DoubleFillet, Resources.AllWelds, Resources.AllWeldsTT, false, myContextProvider.ActualContext);
		}

		public override void CleanUpDefaultValues(LibItemData libData, IConnectionEditorContext context, IPDSettings pDSettings, bool cleanup = true)
		{
			// Without a context or its DataWs nothing is written, and the existing values stay.
			ConnectionDataContract dataWs = context?.DataWs;
			if (dataWs == null)
			{
				return;
			}
			PreferredRounding preferredRounding = pDSettings.PreferredRounding;
			int currentOperationId = GetOperationID(libData);
			context.ConnectionModel.Beams.Values.Where((IConnectedBeam b) => LibCmdTools.CheckBeamOperationId(currentOperationId, b.OperationId)).ToList();
			// ID 23 stores a composite of the beam operation ID and a plate index; only the beam
			// part is used here.
			LibCmdTools.ExtractBeamAndPlateOfBeamID(libData.ReadObject<SelectOpCmdWithFilterSwitchProp>(23).ActualId, out var beamID, out var plateID);
			IConnectedBeam connectedBeam = context.ConnectionModel.BeamByOperationId(beamID);
			// Prefers an opening-stiffener plate on the beam and falls back to its first plate.
			// With no beam or no plates the method returns without writing anything.
			IPlate plate = connectedBeam?.Plates.Values.FirstOrDefault((IPlate plt) => plt.PartType == ConnectionPartType.OpeningStiffener) ?? connectedBeam?.Plates.Values.FirstOrDefault();
			if (plate == null)
			{
				return;
			}
			// The starting values scale with plate thickness. A thickness of 10 gives a weld of
			// 5.5, a stiffener thickness of 10 and a width of 50, each before rounding to its own
			// precision.
			double opnStiffWeldSize = Rounding.Mround2(plate.Thickness * 0.55, pDSettings.PrecisionRoundingWeld);
			double stiffenerThickness = Rounding.Mround2(plate.Thickness, pDSettings.PrecisionRoundingPltThickness);
			double stiffenerWidth = Rounding.Mround2(plate.Thickness * 5.0, pDSettings.PrecisionRoundingPlate);
			WeldDataCmdProp.WeldTypeCode weldType = WeldDataCmdProp.WeldTypeCode.DoubleFillet;
			// Only the cleanup path reads and changes the model; InitializeOperation passes false
			// and skips it.
			if (cleanup)
			{
				// This is the first Plate-type part created by this operation. It may be null, in
				// which case the welds are looked up without it and the width stays at five times
				// the thickness.
				IPlate plt2 = context.ConnectionModel.AllPlates?.Values?.FirstOrDefault((IPlate p) => p.OperationId == currentOperationId && p.PartType == ConnectionPartType.Plate);
				IEnumerable<IWeld> welds = ConnectedBeamTools.GetWeldsForOperationAndMember(context.ConnectionModel, currentOperationId, plt2, true).Item1;
				// The calculated size is assigned to every returned weld, so the model's welds
				// change and not only the library data.
				opnStiffWeldSize = InitializeOperationTools.CalculateCleanUpWeldSize(context, pDSettings, welds, null).Item1;
				welds?.ForEach(delegate(IWeld w)
				{
					w.Size = opnStiffWeldSize;
				});
				IWeld weld = welds?.FirstOrDefault();
				// If there are no welds, or the first weld's type is not a WeldTypeCode value, the
				// weld is written as NotSpecified with size 0, replacing the calculated size.
				if (weld != null && Enum.IsDefined(typeof(WeldDataCmdProp.WeldTypeCode), (WeldDataCmdProp.WeldTypeCode)weld.WeldType))
				{
					weldType = (WeldDataCmdProp.WeldTypeCode)weld.WeldType;
				}
				else
				{
					opnStiffWeldSize = 0.0;
					weldType = WeldDataCmdProp.WeldTypeCode.NotSpecified;
				}
				if (plt2 != null)
				{
					// Rounds the generated plate's thickness up in place, then takes the stiffener
					// width from its bounding box. The written thickness still comes from the
					// source plate.
					plt2.Thickness = Rounding.Mround2(plt2.Thickness, pDSettings.PrecisionRoundingPltThickness, "up");
					stiffenerWidth = plt2.GetBoundingBox().Width;
				}
			}
			// Results are written on both paths, so the path without cleanup stores the
			// thickness-based defaults.
			libData.WriteWeld(weldType, opnStiffWeldSize, plate, dataWs, 105);
			libData.WriteDouble(13, stiffenerThickness);
			libData.WriteMaterial(plate?.Material, 14);
			libData.WriteDouble(12, stiffenerWidth);
		}

		public override void InitializeOperation(LibItemData libData, ConnectionCmdData cmdData, IConnectionEditorContext context, IPDSettings pDSettings)
		{
			// Runs the defaults pass without cleanup, so initializing never edits model welds or
			// plate thickness.
			CleanUpDefaultValues(libData, context, pDSettings, cleanup: false);
		}

		/// <summary>
		/// Marks hidden fields in ret.UnVisibility by shape and stiffener flag, then range-checks
		/// the values. The first failure sets ret.Message and returns false; success stores data in
		/// ret.ResData.
		/// </summary>
		public override bool MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret)
		{
			// Material and edge-index fields are marked hidden before the shape-specific rules
			// run.
			ret.UnVisibility[14] = true;
			ret.UnVisibility[15] = true;
			int operationID = GetOperationID(data);
			SelectOpCmdWithFilterSwitchProp memberFilter = data.ReadObject<SelectOpCmdWithFilterSwitchProp>(23);
			LibCmdTools.SetFilterForBeamAndPlateOfBeam(data, context, operationID, ret, memberFilter, 23);
			ret.UnVisibility[1] = true;
			ret.UnVisibility[2] = true;
			PlateShapeCode code = data.ReadEnum<PlateShapeCode>(3);
			// flag marks shapes that never take a stiffener. For these shapes the stiffener and
			// weld fields are hidden whatever ID 11 holds.
			bool flag = false;
			switch (code)
			{
			case PlateShapeCode.Ellipse:
				ret.UnVisibility[4] = true;
				ret.UnVisibility[5] = true;
				ret.UnVisibility[22] = true;
				ret.UnVisibility[18] = true;
				ret.UnVisibility[19] = true;
				ret.UnVisibility[20] = true;
				ret.UnVisibility[21] = true;
				ret.UnVisibility[10] = true;
				ret.UnVisibility[16] = true;
				ret.UnVisibility[17] = true;
				break;
			case PlateShapeCode.Rectangle:
				ret.UnVisibility[9] = true;
				ret.UnVisibility[18] = true;
				ret.UnVisibility[19] = true;
				ret.UnVisibility[20] = true;
				ret.UnVisibility[21] = true;
				ret.UnVisibility[22] = true;
				ret.UnVisibility[17] = true;
				break;
			// The H dog bone hides the rounding radius and the stiffener toggle. BoltDogBone_H_V
			// keeps the rounding radius (10) visible.
			case PlateShapeCode.BoltDogBone_H:
				ret.UnVisibility[4] = true;
				ret.UnVisibility[5] = true;
				ret.UnVisibility[22] = true;
				ret.UnVisibility[20] = true;
				ret.UnVisibility[21] = true;
				ret.UnVisibility[9] = true;
				ret.UnVisibility[10] = true;
				ret.UnVisibility[11] = true;
				ret.UnVisibility[8] = true;
				ret.UnVisibility[16] = true;
				flag = true;
				break;
			case PlateShapeCode.BoltDogBone_H_V:
				ret.UnVisibility[4] = true;
				ret.UnVisibility[5] = true;
				ret.UnVisibility[22] = true;
				ret.UnVisibility[20] = true;
				ret.UnVisibility[21] = true;
				ret.UnVisibility[9] = true;
				ret.UnVisibility[11] = true;
				ret.UnVisibility[8] = true;
				ret.UnVisibility[16] = true;
				flag = true;
				break;
			case PlateShapeCode.HorizontalNotch:
				ret.UnVisibility[4] = true;
				ret.UnVisibility[5] = true;
				ret.UnVisibility[22] = true;
				ret.UnVisibility[18] = true;
				ret.UnVisibility[19] = true;
				ret.UnVisibility[9] = true;
				ret.UnVisibility[11] = true;
				ret.UnVisibility[7] = true;
				ret.UnVisibility[8] = true;
				ret.UnVisibility[16] = true;
				flag = true;
				break;
			case PlateShapeCode.NGone:
				ret.UnVisibility[4] = true;
				ret.UnVisibility[5] = true;
				ret.UnVisibility[18] = true;
				ret.UnVisibility[19] = true;
				ret.UnVisibility[20] = true;
				ret.UnVisibility[21] = true;
				ret.UnVisibility[10] = true;
				ret.UnVisibility[17] = true;
				break;
			// Any other shape code throws, so a new PlateShapeCode needs a case here and in the
			// value checks below.
			default:
				throw new NotImplementedException();
			}
			// The stiffener and all weld sub-fields are hidden when the stiffener is off or the
			// shape cannot have one. Otherwise the weld helper sets its own fields' visibility.
			if (!data.ReadBool(11) || flag)
			{
				LibCmdTools.SetVisibilityFor(stiffenerEnums, true, ret.UnVisibility);
				LibCmdTools.SetVisibilityForAll<WeldSubLibCmd.myID>(true, ret.UnVisibility);
			}
			else
			{
				bool changeHandledInValidate = false;
				openingStiffenerWeldData.MyValidate(initialize, data, context, ret, ref changeHandledInValidate);
			}
			switch (code)
			{
			case PlateShapeCode.Ellipse:
			case PlateShapeCode.NGone:
				// A diameter of zero passes; only negative values fail.
				if (data.ReadDouble(9) < 0.0)
				{
					ret.Message = $"{string.Format(Resources.NegativeValue, Resources.Cmd_Diameter)}";
					return false;
				}
				break;
			case PlateShapeCode.Rectangle:
			{
				double width = data.ReadDouble(4);
				if (width < 0.0)
				{
					ret.Message = string.Format(Resources.NegativeValue, Resources.Cmd_Width);
					return false;
				}
				double depth = data.ReadDouble(5);
				if (depth < 0.0)
				{
					ret.Message = string.Format(Resources.NegativeValue, Resources.Cmd_Depth);
					return false;
				}
				// Two radii must fit within the shorter side. Width 0.05, depth 0.03 and radius
				// 0.02 give 0.04 > 0.03, which fails; a radius of exactly half the shorter side
				// passes.
				if (data.ReadDouble(10) * 2.0 > Math.Min(width, depth))
				{
					ret.Message = Resources.Cmd_Opening_RoundingsTooLarge;
					return false;
				}
				break;
			}
			case PlateShapeCode.BoltDogBone_H_V:
			case PlateShapeCode.BoltDogBone_H:
			{
				string text = TryParseNotchValue(data.ReadString(18), Resources.Cmd_Width);
				if (!string.IsNullOrEmpty(text))
				{
					ret.Message = text;
					return false;
				}
				text = TryParseNotchValue(data.ReadString(19), Resources.Cmd_Depth);
				if (!string.IsNullOrEmpty(text))
				{
					ret.Message = text;
					return false;
				}
				break;
			}
			case PlateShapeCode.HorizontalNotch:
			{
				string text = TryParseNotchValue(data.ReadString(20), Resources.Cmd_Width);
				if (!string.IsNullOrEmpty(text))
				{
					ret.Message = text;
					return false;
				}
				text = TryParseNotchValue(data.ReadString(21), Resources.Cmd_Depth);
				if (!string.IsNullOrEmpty(text))
				{
					ret.Message = text;
					return false;
				}
				break;
			}
			}
			// Checked whenever ID 11 is true, even for shapes where the stiffener fields are
			// hidden.
			if (data.ReadBool(11))
			{
				if (data.ReadDouble(12) < 0.0)
				{
					ret.Message = string.Format(Resources.NegativeValue, Resources.Cmd_Opening_StiffenerWidth);
					return false;
				}
				if (data.ReadDouble(13) < 0.0)
				{
					ret.Message = string.Format(Resources.NegativeValue, Resources.ThicknessCaption);
					return false;
				}
			}
			ret.ResData = data;
			return true;
		}

		/// <summary>
		/// Returns null when the string parses and its first component is above zero. It returns
		/// the NegativeValue message when that component is zero or less, and the format message
		/// when parsing throws. For example, "0.08 0" passes and "0 0.03" fails.
		/// </summary>
		private static string TryParseNotchValue(string s, string propertyName)
		{
			try
			{
				var vector = DataHelper.ParseToVector(s);
				if (vector.X <= 0.0)
				{
					return string.Format(Resources.NegativeValue, propertyName);
				}
				return null;
			}
			catch
			{
				return Resources.InvalidStringFormat;
			}
		}

		public override void VersionUpdate(LibItemData libData, int globalVersion)
		{
			openingStiffenerWeldData.VersionUpdate(libData, globalVersion);
			// Only data saved with versions 3 through 16 gets the composite selection. The weld
			// helper's upgrade runs first for every version.
			if (globalVersion < 17 && globalVersion > 2)
			{
				UpdateToV17(libData);
			}
		}

		public override void FromCM(LibItemData libData, PlateOpeningData cmdData, IConnectionEditorContext context)
		{
			// The plate path is split into beam and plate IDs for the legacy fields 1 and 2. The
			// full path is also written as the combined selection at ID 23.
			ConnectionTemplatesTools.ParsePlateOfBeam(cmdData.PlatePath, out var beamId, out var plateId);
			libData.WriteObject(1, new SelectOpCmdProp
			{
				ActualId = beamId
			});
			libData.WriteObject(2, new SelectOpCmdProp
			{
				ActualId = plateId
			});
			LibCmdTools.WritePlateOfBeamSelection(libData, context, cmdData.PlatePath, 23, new SelectOpCmdWithFilterSwitchProp());
			PlateShapeCode value = (PlateShapeCode)cmdData.ShapeCode;
			libData.WriteEnum(3, value);
			libData.WriteDouble(7, cmdData.OffsetX);
			libData.WriteDouble(8, cmdData.OffsetY);
			// Cases follow the integer ShapeCode, and each writes only the parameters that shape
			// uses. An unmatched code writes no shape parameters, leaving the earlier values in
			// place.
			switch (cmdData.ShapeCode)
			{
			case 8:
				libData.WriteDouble(9, cmdData.Param1);
				break;
			case 1:
				libData.WriteDouble(4, cmdData.Param1);
				libData.WriteDouble(5, cmdData.Param2);
				libData.WriteDouble(10, cmdData.Param3);
				libData.WriteDouble(16, cmdData.Rotation);
				break;
			case 22:
				libData.WriteEnum(17, cmdData.PositionCode);
				libData.WriteString(18, cmdData.Param11);
				libData.WriteString(19, cmdData.Param12);
				break;
			case 21:
				libData.WriteEnum(17, cmdData.PositionCode);
				libData.WriteDouble(10, cmdData.Param3);
				libData.WriteString(18, cmdData.Param11);
				libData.WriteString(19, cmdData.Param12);
				break;
			case 20:
				libData.WriteEnum(17, cmdData.PositionCode);
				libData.WriteDouble(10, cmdData.Param3);
				libData.WriteString(20, cmdData.Param11);
				libData.WriteString(21, cmdData.Param12);
				break;
			case 32:
				libData.WriteDouble(9, cmdData.Param1);
				libData.WriteInt(22, cmdData.Param21);
				libData.WriteDouble(16, cmdData.Rotation);
				break;
			}
			libData.WriteBool(11, cmdData.OpeningStiffener);
			libData.WriteDouble(12, cmdData.OpeningStiffenerWidth);
			libData.WriteDouble(13, cmdData.OpeningStiffenerThickness);
			libData.WriteString(15, cmdData.OpeningStiffenerEdgeIndexes);
			openingStiffenerWeldData.FromCM(libData, cmdData.OpeningStiffenerWeld, context);
			int val = 0;
			// A name of the form "#n" becomes material ID n, so "#3" gives 3; anything else gives
			// 0. int.Parse throws if the text after "#" is not an integer.
			if (!string.IsNullOrEmpty(cmdData.OpeningStiffenerMaterialName) && cmdData.OpeningStiffenerMaterialName.Substring(0, 1).Equals("#"))
			{
				val = int.Parse(cmdData.OpeningStiffenerMaterialName.Substring(1, cmdData.OpeningStiffenerMaterialName.Length - 1));
			}
			// Reads the existing object and changes only MatId, so its filter and default settings
			// are kept.
			MatOpCmdProp matOpCmdProp = libData.ReadObject<MatOpCmdProp>(14);
			matOpCmdProp.MatId = val;
			libData.WriteObject(14, matOpCmdProp);
		}

		public override void ToCM(PlateOpeningData cmdData, LibItemData libData, IConnectionEditorContext context)
		{
			// The composite value at ID 23 supplies the beam operation ID and the plate index
			// within that beam.
			LibCmdTools.ExtractBeamAndPlateOfBeamID(libData.ReadObject<SelectOpCmdWithFilterSwitchProp>(23).ActualId, out var beamID, out var plateID);
			cmdData.MemberPath = LibCmdTools.GetBeamPath(beamID, context);
			IConnectedBeam connectedBeam = context.ConnectionModel.BeamByOperationId(beamID);
			if (connectedBeam != null)
			{
				List<IPlate> list;
				// For structural-surface and instance-by-type-name sections, the index counts all
				// of the beam's plates; other sections index the list from GetPlatesOfBeam. An
				// index at or past the list's end leaves PlatePath unchanged.
				if (connectedBeam.CrossSection.CrossSectionType == CrossSectionType.StructuralSurface || connectedBeam.CrossSection.CrossSectionType == CrossSectionType.InstanceByTypeName)
				{
					list = connectedBeam.Plates.Values.ToList();
					if (list.Any() && list.Count > plateID)
					{
						IPlate plt = list[plateID];
						cmdData.PlatePath = LibCmdTools.GetPlateOfBeamPath(beamID, plt.Id, context);
					}
				}
				else
				{
					list = LibCmdTools.GetPlatesOfBeam(connectedBeam);
					if (list.Any() && list.Count > plateID)
					{
						IPlate plt = list[plateID];
						cmdData.PlatePath = LibCmdTools.GetPlateOfBeamPath(beamID, plt.Id, context);
					}
				}
			}
			// Mirrors the switch in FromCM so each shape's fields round-trip. Unmatched codes
			// leave cmdData's shape parameters as they were.
			cmdData.ShapeCode = (int)libData.ReadEnum<PlateShapeCode>(3);
			switch (cmdData.ShapeCode)
			{
			case 8:
				cmdData.Param1 = libData.ReadDouble(9);
				break;
			case 1:
				cmdData.Param1 = libData.ReadDouble(4);
				cmdData.Param2 = libData.ReadDouble(5);
				cmdData.Param3 = libData.ReadDouble(10);
				cmdData.Rotation = libData.ReadDouble(16);
				break;
			case 22:
				cmdData.PositionCode = libData.ReadEnum<PositionCode>(17);
				cmdData.Param11 = libData.ReadString(18);
				cmdData.Param12 = libData.ReadString(19);
				break;
			case 21:
				cmdData.PositionCode = libData.ReadEnum<PositionCode>(17);
				cmdData.Param3 = libData.ReadDouble(10);
				cmdData.Param11 = libData.ReadString(18);
				cmdData.Param12 = libData.ReadString(19);
				break;
			case 20:
				cmdData.PositionCode = libData.ReadEnum<PositionCode>(17);
				cmdData.Param3 = libData.ReadDouble(10);
				cmdData.Param11 = libData.ReadString(20);
				cmdData.Param12 = libData.ReadString(21);
				break;
			// Rotation is written back for the polygon, matching the value FromCM reads in for
			// this shape.
			case 32:
				cmdData.Param1 = libData.ReadDouble(9);
				cmdData.Param21 = libData.ReadInt(22);
				cmdData.Rotation = libData.ReadDouble(16);
				break;
			}
			cmdData.OffsetX = libData.ReadDouble(7);
			cmdData.OffsetY = libData.ReadDouble(8);
			cmdData.OpeningStiffener = libData.ReadBool(11);
			cmdData.OpeningStiffenerWidth = libData.ReadDouble(12);
			cmdData.OpeningStiffenerThickness = libData.ReadDouble(13);
			cmdData.OpeningStiffenerEdgeIndexes = libData.ReadString(15);
			int matId = libData.ReadObject<MatOpCmdProp>(14).MatId;
			// IDs below 1 give a null name, and 3 gives "#3", the form that FromCM parses back.
			cmdData.OpeningStiffenerMaterialName = ((matId >= 1) ? ("#" + matId) : null);
			openingStiffenerWeldData.ToCM(cmdData.OpeningStiffenerWeld, libData, context);
		}

		/// <summary>
		/// Parses an edge list: "*" yields [-1], and other text is split on spaces, commas and
		/// semicolons into single integers or inclusive ranges. "1, 3-5" gives [1, 3, 4, 5], and
		/// "5-3" is swapped to [3, 4, 5]. Any bad token returns null for the whole string;
		/// duplicates are kept, and an empty string gives an empty list.
		/// </summary>
		private static List<int> ParseIndexes(string s)
		{
			List<int> list = new List<int>();
			if (s == "*")
			{
				list.Add(-1);
				return list;
			}
			foreach (string item in s.Split(new char[3] { ' ', ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
			{
				// A leading minus sign is read as a range, so "-2" splits into one part and
				// returns null; negative indexes cannot be entered.
				if (item.Contains("-"))
				{
					string[] array = item.Split(new char[1] { '-' }, StringSplitOptions.RemoveEmptyEntries);
					if (array.Length < 2)
					{
						return null;
					}
					string s2 = array[0];
					string s3 = array[1];
					if (int.TryParse(s2, out var result) && int.TryParse(s3, out var result2))
					{
						if (result > result2)
						{
							int num = result;
							result = result2;
							result2 = num;
						}
						for (int k = result; k <= result2; k++)
						{
							list.Add(k);
						}
					}
					else
					{
						return null;
					}
				}
				else
				{
					if (!int.TryParse(item, out var result3))
					{
						return null;
					}
					list.Add(result3);
				}
			}
			return list;
		}

		/// <summary>
		/// Builds the composite selection from the legacy member (1) and plate (2) objects. The
		/// plate ID is lowered by one, so a stored plate 1 becomes index 0, and fields 1 and 2 are
		/// left as they were.
		/// </summary>
		public static void UpdateToV17(LibItemData libData)
		{
			SelectOpCmdProp libObj = libData.ReadObject<SelectOpCmdProp>(1);
			SelectOpCmdProp libObj2 = libData.ReadObject<SelectOpCmdProp>(2);
			int actualId = LibCmdTools.CreateCompositeID_BeamAndPlateOfBeam(libObj.ActualId, libObj2.ActualId - 1);
			SelectOpCmdWithFilterSwitchProp libObj3 = new SelectOpCmdWithFilterSwitchProp
			{
				PartType = RequiredPartType.Beam,
				ActualId = actualId
			};
			libData.WriteObject(23, libObj3);
		}
	}
}
