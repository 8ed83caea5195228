/*
 * Maps a fastener grid (bolts or anchors) between FasteningData and the keyed fields of a library
 * item, where each field key is a myID value plus shiftId. AddMyDefine registers the fields with
 * their captions and defaults and records the fastener kind and uniqueness mode on the instance.
 * FromCM copies model data into the fields and ToCM reads them back. Both swap the two column
 * grids in the same case, so a round trip keeps them in place. MyValidate reads the recorded state
 * to hide fields, force coordinate, position and symmetry settings for the plate sizing method,
 * and tidy the edge-distance strings, so AddMyDefine must run on the same instance before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SyneLin.OpenModel.Model;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.CrossSectionBuilder;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel;
using SyneLin.WsLib;
using ConModeler.Controls.Diagnostic;
using System.Collections;
using ConModeler;
using System.Windows.Shapes;

using SyneLin.OpenModel.Parameters;

using ConModeler.Tools;
using ConModeler.Dialogs;
using System.Globalization;
using SyneLin.Common;
using SyneLin.Connections.Data.PlateEditor;
using GALVENO;
using GALVENO.UI.Common;
using System.Windows.Documents;
using System.Runtime.CompilerServices;
using ConModeler.ConnectionPlugIn.View;
using CI.Common;
using SyneLin.WsLibCssService;
using AnchorType = SyneLin.Connections.Data.AnchorType;
using BoltShearType = SyneLin.Connections.Data.BoltShearType;

#nullable enable

namespace ConModeler.ConnectionPlugIn
{	
	public class ConnectorsSubLibCmd3 : ILibCmdSubItem<FasteningData>
	{
		/// <summary>
		/// Chooses the caption and tooltip set that AddMyDefine gives the four grid fields. Only
		/// the three _US values also caption the two edge-distance fields; every other value leaves
		/// those fields without caption or tooltip.
		/// </summary>
		public enum HeaderType { RowsPositions, TopBottomLeftRight, VerticalHorizontal, TransverseLongitudinal, TransverseLongitudinal_US, HorizontalVertical_US, Cleat_US }

		/// <summary>
		/// Fastener kind recorded by AddMyDefine, or by ChangeType. MyValidate shows the anchor
		/// fields and hides BoltInteraction only when this is Anchor.
		/// </summary>
		private Fastener type;
		/// <summary>
		/// Fixed at construction. MyValidate uses it to choose which polar list stays visible, and
		/// ToCM copies it into FasteningData.PolarInput whatever the stored PolarInput field holds.
		/// </summary>
		private readonly PolarInputType polarInputType;
		/// <summary>
		/// Set by AddMyDefine and read by MyValidate, which writes it into the UniqueType field and
		/// uses it to decide the offsets, symmetry and edge-distance visibility.
		/// </summary>
		private UniqueType uniqueType;
		private bool enablePolar = true;

		private static readonly IUnitsProvider unitsProvider = new UnitsProvider();
		/// <summary>
		/// Passed as the converter argument of the two edge-distance string fields, which hold
		/// space-separated lengths.
		/// </summary>
		private const string distanceConverter = "ConModeler ConModeler.ConnectionPlugIn.View.ListOfDoubleStringConverter";
		/// <summary>
		/// Separator for the edge-distance strings. Its first element also joins the parts again
		/// when MyValidate trims a string.
		/// </summary>
		private static readonly string[] valueSeparator = new[] { " " };

		/// <summary>
		/// Added to every myID value to form a field key. With shiftId 100, Rows is keyed 504, so
		/// two instances in one definition need shifts that keep their 400–434 ranges from
		/// overlapping.
		/// </summary>
		private readonly int shiftId;
		// Countour of bolts
		public enum myID
		{
			/// <summary>
			/// Each value plus shiftId is the key of one field in LibItemDefine and LibItemData.
			/// FromCM, ToCM, MyValidate and the visibility helpers all address fields only through
			/// these sums.
			/// </summary>
			FastenersGroup = 400,
			ConnectorName = 401,
			ConnectorEditor = 402,
			CoordSystem = 403,

			Rows = 404,
			RowsBottom = 405, // obsolete
			RowsSymmetry = 406,
			RowsPosition = 407,
			RowsGridType = 408,

			Columns = 409,
			ColumnsBottom = 410, // obsoloete
			ColsSymmetry = 411,
			ColsPosition = 412,
			ColsGridType = 413,

			PolarInput = 414,
			PolarRadii = 415,
			PolarCounts = 416,
			PolarAngles = 417,
			PolarPosition = 418,

			AnchorLength = 419,
			AnchorTypeData = 420,
			AnchorTypeSize = 421,

			ShearPlaneThread = 422,
			BoltInteraction = 423,
			IsFromOpenModel = 424,

			RowsNegative = 425,
			ColumnsNegative = 426,

			CustomLcsPoint = 427,
			CustomLcsAngle = 428,
			IsCustomLcs = 429,

			BoltStartOffest = 430,
			BoltEndOffset = 431,

			UniqueType = 432,
			TransverseEdgeDistance = 433,
			LongitudinalEdgeDistance = 434
		}

		/// <summary>
		/// The field that ConnectorGridCmd shows beside this block: the extended plate of the older
		/// layout (ConnectorsSubLibCmd2), which the two blocks share.
		/// </summary>
		public enum MyID
		{
			/// <summary>
			/// Takes the same integer as the older block's ExtendedPlate id, so both enums name one
			/// field key.
			/// </summary>
			FromConnectedMemberExtendedPlate = ConnectorsSubLibCmd2.myID.ExtendedPlate,
		}

		/// <summary>
		/// Polar input defaults to Length, which makes MyValidate hide the angle list and show the
		/// count list in polar mode.
		/// </summary>
		public ConnectorsSubLibCmd3(PolarInputType polarInputType=PolarInputType.Length, int shiftId = 0)
		{
			this.polarInputType = polarInputType;
			this.shiftId = shiftId;
		}

		/// <summary>
		/// Adds one bolt assembly reference whose path is "#" plus the stored assembly Id, the same
		/// form ToCM writes into FastenerName. It always returns true.
		/// </summary>
		public bool AddExternalRefs(LibItemData libData, IConnectionEditorContext context, IList<ExternalRefData> result)
		{
			var refData = new ExternalRefData
			{
				Type = ExternalRefType.BoltAssembly,
				VariableName = myID.ConnectorName.ToString(),
				Path = "#" + libData.ReadObject<BoltAssemblyOpCmdProp>((int)myID.ConnectorName + shiftId).Id.ToString()
			};

			result.Add(refData);
			return true;
		}

		/// <summary>
		/// Converts the plain row and column defaults to the closest default size for the rounding,
		/// then wraps each as a single-value NumberGroups. It delegates with polar input off and
		/// both offsets at 0. Its header default is TopBottomLeftRight, while the other overload
		/// defaults to RowsPositions.
		/// </summary>
		public void AddMyDefine(LibItemDefine def, Fastener type, double rowsDefault, double colsDefault,
						CI.ApplicationSettings.PreDesign.PreferredRounding rounding,
						HeaderType headerType = HeaderType.TopBottomLeftRight,
						bool allowHeader = true, UniqueType uniqueType = UniqueType.Nonunique)
		{
			var rowsClosestDefaultSize = DefaultSizeHelper.GetClosestDefaultSize(rowsDefault, rounding);
			var colsClosentDefaultSize = DefaultSizeHelper.GetClosestDefaultSize(colsDefault, rounding);

			AddMyDefine(def, type, rounding,
						headerType, NumberGroups.Create(rowsClosestDefaultSize), NumberGroups.Create(colsClosentDefaultSize),
						false, 0, 0, allowHeader, uniqueType);
		}

		/// <summary>
		/// Registers every field of the block under its myID key plus shiftId. Captions come from
		/// the fastener kind and headerType, and length defaults come from the rounding. The
		/// uniqueness mode is stored on the instance before any field is added, because MyValidate
		/// later depends on it.
		/// </summary>
		public void AddMyDefine(LibItemDefine def, Fastener? type, CI.ApplicationSettings.PreDesign.PreferredRounding rounding,
						HeaderType headerType = HeaderType.RowsPositions, NumberGroups rowsDefault = null, NumberGroups colsDefault = null, bool enablePolar = false, double boltStartOffset = 0, double boltEndOffset = 0, bool allowHeader = true, UniqueType uniqueType = UniqueType.Nonunique)
		{
            this.uniqueType = uniqueType;
            // In Row and RowCol mode the assembly field uses the bolt-type caption. In every other
            // mode it uses the generic type caption with the kind-specific tooltip.
            bool hideUniqueRows = uniqueType == UniqueType.Row || uniqueType == UniqueType.RowCol;
			double defaultClosestEdgeDistance = DefaultSizeHelper.GetClosestDefaultSize(0.1, rounding);
			double boltDefaultValue = DefaultSizeHelper.GetClosestDefaultSize(0.05, rounding);

			// The spacing default depends only on whether rounding is SI. It is the default of the
			// transverse edge distance and, except in Transverse mode, of the longitudinal one.
			var defaultSpacing = rounding == CI.ApplicationSettings.PreDesign.PreferredRounding.SI ? 0.035 : 0.038100;
			// Transverse mode starts the longitudinal edge distance at "0" instead of the spacing.
			// MyValidate hides that field in the same mode.
			var defaultMinimalEdgeDistance = uniqueType == UniqueType.Transverse ? "0" : defaultSpacing.ToString(CultureInfo.InvariantCulture);

			this.enablePolar = enablePolar;

			// Missing grid defaults become single groups: 0 for rows and the rounded 0.05 size for
			// columns. The same two objects are also the defaults of the negative grids below.
			rowsDefault ??= NumberGroups.Create(0);
			colsDefault ??= NumberGroups.Create(boltDefaultValue);

			string groupName;
			string boltTypeTooltip;
			// A null kind is stored as Bolt so the anchor fields are hidden, but the group uses
			// the combined fastener caption. A kind other than Bolt or Anchor throws
			// NotImplementedException before any field is added.
			if (type.HasValue)
			{
				this.type = type.Value;			
				switch (type)
				{
					case Fastener.Bolt:
						groupName = Properties.Resources.Bolts;
						boltTypeTooltip = Properties.Resources.Cmd_BoltTypeTT;
						break;
					case Fastener.Anchor:
						groupName = Properties.Resources.AnchorsCaption;
						boltTypeTooltip = Properties.Resources.Cmd_AnchorTypeTT;
						break;
					default:
						throw new NotImplementedException();
				}				
			}
			else
			{
				this.type = Fastener.Bolt; // default
				groupName = Properties.Resources.FastenersGroup;
				boltTypeTooltip = Properties.Resources.Cmd_BoltAnchorTypeTT;
			}			

			// Callers that embed this block in another group pass allowHeader false, and then no
			// group row is added.
			if (allowHeader)
			{
				def.AddGroupe((int)myID.FastenersGroup + shiftId, groupName, string.Empty);
			}

			// The plate editor data is registered with AnchoringEditorData2.Default. MyValidate
			// always hides it and only reads it to decide the enabled state of the grid fields.
			def.AddObject<AnchoringEditorData2>((int)myID.ConnectorEditor + shiftId, Properties.Resources.PlateEditor, string.Empty, AnchoringEditorData2.Default);

			if (hideUniqueRows)
			{
				def.AddObject<BoltAssemblyOpCmdProp>((int)myID.ConnectorName + shiftId, Properties.Resources.Bolts_BoltType, Properties.Resources.Bolts_BoltType_TT, new BoltAssemblyOpCmdProp());
			}
			else
			{
				def.AddObject<BoltAssemblyOpCmdProp>((int)myID.ConnectorName + shiftId, Properties.Resources.TypeCaption, boltTypeTooltip, new BoltAssemblyOpCmdProp());
			}

			def.AddDouble((int)myID.BoltStartOffest + shiftId, ConModeler.Properties.Resources.Bolts_BSO, ConModeler.Properties.Resources.Bolts_BSO_TT, boltStartOffset, unit: TypeUnit.TypeUnit_Length);
			def.AddDouble((int)myID.BoltEndOffset + shiftId, ConModeler.Properties.Resources.Bolts_BEO, ConModeler.Properties.Resources.Bolts_BEO_TT, boltEndOffset, unit: TypeUnit.TypeUnit_Length);
			// The anchor length and anchor size both default to the rounded 0.1 size. MyValidate
			// hides all three anchor fields unless the kind is Anchor.
			def.AddDouble((int)myID.AnchorLength + shiftId, Properties.Resources.AnchorLengthCaption, Properties.Resources.AnchorLengthTT, defaultClosestEdgeDistance, unit: TypeUnit.TypeUnit_Length);
			def.AddEnum((int)myID.AnchorTypeData + shiftId, Properties.Resources.AnchorTypeData, Properties.Resources.AnchorTypeDataTT, AnchorType.Rebar, LibCmdDefines.AnchorTypes);
			def.AddDouble((int)myID.AnchorTypeSize + shiftId, Properties.Resources.AnchorTypeDataSize, Properties.Resources.AnchorTypeDataSizeTT, defaultClosestEdgeDistance, unit: TypeUnit.TypeUnit_Length);

			def.AddEnum((int)myID.CoordSystem + shiftId, Properties.Resources.CoordSystemName, Properties.Resources.CoordSystemNameTT, CoordinateSystemMethod.Xforward_Yup, LibCmdDefines.CoordSystemMethodDefine);

			def.AddEnum((int)myID.RowsPosition + shiftId, Properties.Resources.ReferencePointPosition, Properties.Resources.ReferencePointPositionTT, PositionRelatedTo.Origin, LibCmdDefines.MemberXPlusMinusEdgeDefine);
			def.AddEnum((int)myID.ColsPosition + shiftId, "Cols position related", string.Empty, PositionRelatedTo.Origin, LibCmdDefines.PositionRelatedToDefine);

			// The custom LCS switch is always hidden by MyValidate. Its point and angle fields are
			// shown only while the switch is true.
			def.AddBool((int)myID.IsCustomLcs + shiftId, "Custom lcs", string.Empty, false);
			def.AddObject<GALVENO.UI.Common.PointClass>((int)myID.CustomLcsPoint + shiftId, Properties.Resources.BoltsPositionOrigin, Properties.Resources.BoltsPositionOriginTT, new GALVENO.UI.Common.PointClass(), false, TypeUnit.TypeUnit_Length);
			def.AddDouble((int)myID.CustomLcsAngle + shiftId, "Angle", string.Empty, 0.0, unit: TypeUnit.TypeUnit_Angle);

			string mainGridText;
			string secondGridText;
			string mainGridNegativeText;
			string secondGridNegativeText;
			string mainGridTooltip;
			string secondGridTooltip;
			string mainGridNegativeTooltip;
			string secondGridNegativeTooltip;
			string marginMessage = string.Empty; string marginTooltip = string.Empty;
			string distanceMessage = string.Empty; string distanceTooltip = string.Empty;
			switch (headerType)
			{
				// Any header value not listed here falls back to the Rows and Positions captions,
				// with the same text for positive and negative grids.
				default:
				case HeaderType.RowsPositions:
					mainGridText = mainGridNegativeText = Properties.Resources.Rows;
					secondGridText = secondGridNegativeText = Properties.Resources.Positions;
					mainGridTooltip = mainGridNegativeTooltip = Properties.Resources.RowsTT;
					secondGridTooltip = secondGridNegativeTooltip = Properties.Resources.PositionsOfBoltsTT;
					break;
				// This is the only layout whose negative grids get their own captions (bottom and
				// right), separate from the positive top and left.
				case HeaderType.TopBottomLeftRight:
					mainGridText = Properties.Resources.AnchorsTopCaption;
					secondGridText = Properties.Resources.AnchorsLeftCaption;
					mainGridNegativeText = Properties.Resources.AnchorsBottomCaption;
					secondGridNegativeText = Properties.Resources.AnchorsRightCaption;
					mainGridTooltip = Properties.Resources.AnchorsTopTT;
					secondGridTooltip = Properties.Resources.AnchorsLeftTT;
					mainGridNegativeTooltip = Properties.Resources.AnchorsBottomTT;
					secondGridNegativeTooltip = Properties.Resources.AnchorsRightTT;
					break;
				case HeaderType.VerticalHorizontal:
					mainGridText = mainGridNegativeText = Properties.Resources.ConnectorsHorizontalGrid;
					secondGridText = secondGridNegativeText = Properties.Resources.ConnectorsVerticalGrid;
					mainGridTooltip = mainGridNegativeTooltip = Properties.Resources.ConnectorsHorizontalGridTT;
					secondGridTooltip = secondGridNegativeTooltip = Properties.Resources.ConnectorsVerticalGridTT;
					break;
				case HeaderType.TransverseLongitudinal:
					mainGridText = mainGridNegativeText = Properties.Resources.Transverse;
					secondGridText = secondGridNegativeText = Properties.Resources.Longitudinal;
					mainGridTooltip = mainGridNegativeTooltip = Properties.Resources.ConnectorsHorizontalGridTT;
					secondGridTooltip = secondGridNegativeTooltip = Properties.Resources.ConnectorsVerticalGridTT;
					break;
				case HeaderType.TransverseLongitudinal_US:
					mainGridText = mainGridNegativeText = Properties.Resources.TransverseSpacing;
					secondGridText = secondGridNegativeText = Properties.Resources.LongitudinalSpacing;
					mainGridTooltip = mainGridNegativeTooltip = Properties.Resources.TransverseSpacingTT;
					secondGridTooltip = secondGridNegativeTooltip = Properties.Resources.LongitudinalSpacingTT;
					marginMessage =  Properties.Resources.TransverseEdgeDistance;
					marginTooltip = Properties.Resources.TransverseEdgeDistanceTT;
					distanceMessage = Properties.Resources.LongitudinalEdgedistance;
					distanceTooltip = Properties.Resources.LongitudinalEdgedistanceTT;
					break;
				case HeaderType.HorizontalVertical_US:
					mainGridText = mainGridNegativeText = Properties.Resources.HorizontalSpacing;
					secondGridText = secondGridNegativeText = Properties.Resources.VerticalSpacing;
					mainGridTooltip = mainGridNegativeTooltip = Properties.Resources.HorizontalSpacingTT;
					secondGridTooltip = secondGridNegativeTooltip = Properties.Resources.VerticalSpacingTT;
					marginMessage = Properties.Resources.HorizontalEdgeDistance;
					marginTooltip = Properties.Resources.HorizontalEdgeDistanceTT;
					distanceMessage = Properties.Resources.VerticalEdgeDistance;
					distanceTooltip = Properties.Resources.VerticalEdgeDistanceTT;
					break;
				case HeaderType.Cleat_US:
					mainGridText = mainGridNegativeText = Properties.Resources.TransverseSpacing;
					secondGridText = secondGridNegativeText = Properties.Resources.Longitudinal;
					mainGridTooltip = mainGridNegativeTooltip = Properties.Resources.TransverseSpacingTT;
					secondGridTooltip = secondGridNegativeTooltip = Properties.Resources.ConnectorsVerticalGridTT;
					marginMessage = Properties.Resources.TransverseEdgeDistance;
					marginTooltip = Properties.Resources.TransverseEdgeDistanceTT;
					distanceMessage = Properties.Resources.LongitudinalEdgedistance;
					distanceTooltip = Properties.Resources.LongitudinalEdgedistanceTT;
					break;
			}

			// Registered without caption. MyValidate always hides it and overwrites it with the
			// instance's uniqueness mode on every pass.
			def.AddEnum((int)myID.UniqueType + shiftId, string.Empty, string.Empty, UniqueType.Nonunique);

			// Stored as a string of space-separated invariant-culture lengths, starting with the
			// single spacing value, for example "0.035" under SI rounding.
			def.AddString((int)myID.TransverseEdgeDistance + shiftId, marginMessage, marginTooltip, defaultSpacing.ToString(CultureInfo.InvariantCulture),
						  TypeUnit.TypeUnit_Length, distanceConverter, "default");

			// In LongitudinalTransverse mode the main caption and the row default go to the
			// Columns key and the second caption and column default go to Rows. The keys
			// themselves stay unchanged, so FromCM and ToCM still map Rows to Rows.
			if (uniqueType == UniqueType.LongitudinalTransverse)
			{
                def.AddObject<NumberGroups>((int)myID.Columns + shiftId, mainGridText, mainGridTooltip, rowsDefault, false, TypeUnit.TypeUnit_Length);
			}
			else
			{
                def.AddObject<NumberGroups>((int)myID.Rows + shiftId, mainGridText, mainGridTooltip, rowsDefault, false, TypeUnit.TypeUnit_Length);
			}
			def.AddString((int)myID.LongitudinalEdgeDistance + shiftId, distanceMessage, distanceTooltip, defaultMinimalEdgeDistance,
							TypeUnit.TypeUnit_Length, distanceConverter, "default");
            if (uniqueType == UniqueType.LongitudinalTransverse)
            {
                def.AddObject<NumberGroups>((int)myID.Rows + shiftId, secondGridText, secondGridTooltip, colsDefault, false, TypeUnit.TypeUnit_Length);
            }
            else
            {
                def.AddObject<NumberGroups>((int)myID.Columns + shiftId, secondGridText, secondGridTooltip, colsDefault, false, TypeUnit.TypeUnit_Length);
            }
			// The negative grids reuse the same default objects as the positive grids. MyValidate
			// shows them only for an edge-related position with Full symmetry.
			def.AddObject<NumberGroups>((int)myID.RowsNegative + shiftId, mainGridNegativeText, mainGridNegativeTooltip, rowsDefault, false, TypeUnit.TypeUnit_Length);
			def.AddObject<NumberGroups>((int)myID.ColumnsNegative + shiftId, secondGridNegativeText, secondGridNegativeTooltip, colsDefault, false, TypeUnit.TypeUnit_Length);

			def.AddEnum((int)myID.RowsSymmetry + shiftId, "Rows symmetry", string.Empty, Symmetry.Symmetric, LibCmdDefines.SymmetryDefine);
			def.AddEnum((int)myID.ColsSymmetry + shiftId, "Cols symmetry", string.Empty, Symmetry.Symmetric, LibCmdDefines.SymmetryDefine);

			def.AddEnum((int)myID.RowsGridType + shiftId, Properties.Resources.ConnectorGrid, Properties.Resources.ConnectorGridTT, ConnectorGridType.Auto, LibCmdDefines.ConnectorsGridTypeDefine);
			def.AddEnum((int)myID.ColsGridType + shiftId, Properties.Resources.ConnectorGrid, Properties.Resources.ConnectorGridTT, ConnectorGridType.Auto, LibCmdDefines.ConnectorsGridTypeDefine);

			// The stored polar input field always starts at Length and is always hidden. The
			// instance's constructor value is the one that drives visibility and ToCM.
			def.AddEnum((int)myID.PolarInput + shiftId, "Polar input type", string.Empty, PolarInputType.Length, LibCmdDefines.PolarInputTypeDefine);
			def.AddObject<NumberGroups>((int)myID.PolarRadii + shiftId, Properties.Resources.Radii, Properties.Resources.RadiiTT, NumberGroups.Create(boltDefaultValue), false, TypeUnit.TypeUnit_Length);
			// Polar defaults are eight connectors and one angle group of 0 followed by Math.PI / 4
			// with a count of 7.
			def.AddObject<Integers>((int)myID.PolarCounts + shiftId, Properties.Resources.Cmd_Number, string.Empty, new Integers() { 8 }, false);
			def.AddObject<NumberGroups>((int)myID.PolarAngles + shiftId, Properties.Resources.Angles, Properties.Resources.AnglesTT,
				new NumberGroups() { new List<ValueCount>() { ValueCount.Create(0.0), ValueCount.Create(Math.PI / 4, 7) } }, false, TypeUnit.TypeUnit_Angle);
			def.AddEnum((int)myID.PolarPosition + shiftId, "Polar position related", string.Empty, PositionRelatedTo.Origin, LibCmdDefines.PositionRelatedToDefine);
			def.AddBool((int)myID.ShearPlaneThread + shiftId, Properties.Resources.ShearPlaneThread, Properties.Resources.ShearPlaneThreadTT, true);

			def.AddEnum((int)myID.BoltInteraction + shiftId, Properties.Resources.Cmd_Bolt_ShearForceTransfer, Properties.Resources.Cmd_Bolt_ShearForceTransferTT,
				SyneLin.Connections.Data.BoltShearType.Bearing, LibCmdDefines.BoltShearTypes);

			// FromCM also sets this to true on every call, so the flag stays true for items
			// created through either path.
			def.AddBool((int)myID.IsFromOpenModel + shiftId, "From open model", string.Empty, true);
		}

		/// <summary>
		/// Copies the model's fastening data into the fields, and returns without writing anything
		/// when the data or its fastener name is null. A name of the form "#&lt;id&gt;" keeps that
		/// assembly Id; any other name is replaced by the first assembly key in the workspace. That
		/// fallback requires the workspace to hold at least one assembly, because First throws on
		/// an empty sequence.
		/// </summary>
		public void FromCM(LibItemData libData, FasteningData cmdData, IConnectionEditorContext context)
		{
			if (cmdData == null || cmdData.FastenerName == null)
			{
				return;
			}

			var boltAssembly = libData.ReadObject<BoltAssemblyOpCmdProp>((int)myID.ConnectorName + shiftId);
			if (cmdData.FastenerName[0] == '#')
			{
				boltAssembly.Id = int.Parse(cmdData.FastenerName.Substring(1));
				libData.WriteObject<BoltAssemblyOpCmdProp>((int)myID.ConnectorName + shiftId, boltAssembly);
			}
			else
			{
				int id = context.DataWs.BoltAssembly.First().Key;
				boltAssembly.Id = id;
				libData.WriteObject<BoltAssemblyOpCmdProp>((int)myID.ConnectorName + shiftId, boltAssembly);				
			}			

			libData.WriteEnum<CoordinateSystemMethod>((int)myID.CoordSystem + shiftId, cmdData.CoordinateSystem);

			libData.WriteBool((int)myID.IsCustomLcs + shiftId, cmdData.IsCustomLcs);
			libData.WriteObject<GALVENO.UI.Common.PointClass>((int)myID.CustomLcsPoint + shiftId, (GALVENO.UI.Common.PointClass)cmdData.CustomLcsPoint);
			libData.WriteDouble((int)myID.CustomLcsAngle + shiftId, cmdData.CustomLcsAngle);

			libData.WriteObject<NumberGroups>((int)myID.Rows + shiftId, cmdData.Rows);
			libData.WriteObject<NumberGroups>((int)myID.RowsNegative + shiftId, cmdData.RowsNegative);
			// With an edge-related column position and non-symmetric symmetry, the two column
			// grids are stored crosswise: Cols goes to the ColumnsNegative key and ColsNegative to
			// Columns. ToCM and ValidateNonNegativePositions apply the same test, so a round trip
			// restores the original order.
			if (cmdData.ColsPosition == PositionRelatedTo.Edge && cmdData.ColsSymmetry != Symmetry.Symmetric)
			{
				libData.WriteObject<NumberGroups>((int)myID.ColumnsNegative + shiftId, cmdData.Cols);
				libData.WriteObject<NumberGroups>((int)myID.Columns + shiftId, cmdData.ColsNegative);
			}
			else
			{
				libData.WriteObject<NumberGroups>((int)myID.Columns + shiftId, cmdData.Cols);
				libData.WriteObject<NumberGroups>((int)myID.ColumnsNegative + shiftId, cmdData.ColsNegative);
			}
			libData.WriteEnum<Symmetry>((int)myID.RowsSymmetry + shiftId, cmdData.RowsSymmetry);
			libData.WriteEnum<Symmetry>((int)myID.ColsSymmetry + shiftId, cmdData.ColsSymmetry);
			libData.WriteEnum<PositionRelatedTo>((int)myID.RowsPosition + shiftId, cmdData.RowsPosition);
			libData.WriteEnum<PositionRelatedTo>((int)myID.ColsPosition + shiftId, cmdData.ColsPosition);
			libData.WriteObject<NumberGroups>((int)myID.PolarRadii + shiftId, cmdData.Radii);
			libData.WriteObject<Integers>((int)myID.PolarCounts + shiftId, cmdData.Counts);
			libData.WriteObject<NumberGroups>((int)myID.PolarAngles + shiftId, cmdData.Angles);
			libData.WriteEnum<PositionRelatedTo>((int)myID.PolarPosition + shiftId, cmdData.PolarPosition);

			libData.WriteDouble((int)myID.AnchorLength + shiftId, cmdData.AnchorLength);

			libData.WriteEnum<ConnectorGridType>((int)myID.RowsGridType + shiftId, cmdData.RowsGridType);
			libData.WriteEnum<ConnectorGridType>((int)myID.ColsGridType + shiftId, cmdData.ColsGridType);
			libData.WriteBool((int)myID.ShearPlaneThread + shiftId, cmdData.ShearPlaneThread);
			libData.WriteEnum<BoltShearType>((int)myID.BoltInteraction + shiftId, cmdData.BoltInteraction);

			libData.WriteDouble((int)myID.AnchorLength + shiftId, cmdData.AnchorLength);
			libData.WriteEnum<AnchorType>((int)myID.AnchorTypeData + shiftId, cmdData.AnchorTypeData);
			libData.WriteDouble((int)myID.AnchorTypeSize + shiftId, cmdData.AnchorTypeDataSize);

			// The editor data is written only when some grid carries the IgnoreBolts flag and no
			// grid has null UserBolts. Otherwise the stored editor data stays as it was.
			var isAnyBoltGridEditedManually = cmdData.EditorData.BoltGrids.Any(grid => grid.UserBolts == null);
			if (cmdData.EditorData.BoltGrids.Any(grid => (grid.MyFlags & BoltGridEditorData.Flags.IgnoreBolts) > 0) && !isAnyBoltGridEditedManually)
			{
				libData.WriteObject<AnchoringEditorData2>((int)myID.ConnectorEditor + shiftId, cmdData.EditorData);
			}

			libData.WriteBool((int)myID.IsFromOpenModel + shiftId, true);

            libData.WriteDouble((int)myID.BoltStartOffest + shiftId, cmdData.BoltStartOffest);
            libData.WriteDouble((int)myID.BoltEndOffset + shiftId, cmdData.BoltEndOffset);

            libData.WriteEnum<UniqueType>((int)myID.UniqueType + shiftId, cmdData.UniqueType);
			// A null list becomes an empty string, which MyValidate later replaces with "0".
			// Values are written with the invariant culture so ToCM can parse them in any locale,
			// for example [0.03, 0.04] becomes "0.03 0.04".
			string myTE = cmdData.TransverseEdgeDistance == null ? string.Empty :
				string.Join(" ", cmdData.TransverseEdgeDistance.Select(v => v.ToString(CultureInfo.InvariantCulture)));
			libData.WriteString((int)myID.TransverseEdgeDistance + shiftId, myTE);
			string myLE = cmdData.LongitudinalEdgeDistance == null ? string.Empty :
				string.Join(" ", cmdData.LongitudinalEdgeDistance.Select(v => v.ToString(CultureInfo.InvariantCulture)));
			libData.WriteString((int)myID.LongitudinalEdgeDistance + shiftId, myLE);
		}

		/// <summary>
		/// Fills ret.UnVisibility, where true hides a field, and forces the coordinate system,
		/// positions and symmetry that the plate sizing method implies. It then sets the enabled
		/// state of the grid fields from the editor data and normalizes both edge-distance strings.
		/// bChangeData is always set to true, and the result is always an empty string.
		/// </summary>
		public string MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret, PlateSizeMethodTypes positionType, ref bool bChangeData, bool isRowsPositionVisible = false)
		{
			// The start and end offsets are shown only in Row mode.
			if (uniqueType != UniqueType.Row)
			{
				ret.UnVisibility[(int)myID.BoltStartOffest + shiftId] = true;
				ret.UnVisibility[(int)myID.BoltEndOffset + shiftId] = true;
			}

			// The coordinate system is hidden only if the caller has not already put an entry for
			// it, so a visibility the caller chose beforehand is kept.
			if (!ret.UnVisibility.ContainsKey((int)myID.CoordSystem + shiftId))
			{
				ret.UnVisibility[(int)myID.CoordSystem + shiftId] = true;
			}
			ret.UnVisibility[(int)myID.IsCustomLcs + shiftId] = true;
			ret.UnVisibility[(int)myID.ConnectorEditor + shiftId] = true;
			ret.UnVisibility[(int)myID.PolarInput + shiftId] = true;

			if (!data.ReadBool((int)myID.IsCustomLcs + shiftId))
			{
				ret.UnVisibility[(int)myID.CustomLcsPoint + shiftId] = true;
				ret.UnVisibility[(int)myID.CustomLcsAngle + shiftId] = true;
			}
			ret.UnVisibility[(int)myID.IsFromOpenModel + shiftId] = true;

			if (type != Fastener.Anchor)
			{
				ret.UnVisibility[(int)myID.AnchorLength + shiftId] = true;
				ret.UnVisibility[(int)myID.AnchorTypeData + shiftId] = true;
				ret.UnVisibility[(int)myID.AnchorTypeSize + shiftId] = true;
			}
			else
			{
				var anchorType = data.ReadEnum<AnchorType>((int)myID.AnchorTypeData + shiftId);
				// For anchors, the size field is hidden for the Rebar anchor type. The shear
				// transfer choice is always hidden for anchors.
				ret.SetUnVisibility((int)myID.AnchorTypeSize + shiftId, anchorType == AnchorType.Rebar);
				ret.UnVisibility[(int)myID.BoltInteraction + shiftId] = true;
			}

			var boltAssembly = data.ReadObject<BoltAssemblyOpCmdProp>((int)myID.ConnectorName + shiftId);
			// An Id of 0 counts as no assembly chosen, and the first assembly key in the workspace
			// is stored instead. This too requires the workspace to be non-empty.
			if (boltAssembly.Id == 0)
			{
				boltAssembly.Id = context.DataWs.BoltAssembly.First().Key;
				data.WriteObject<BoltAssemblyOpCmdProp>((int)myID.ConnectorName + shiftId, boltAssembly);
			}

			bChangeData = true;

			// Each sizing method overwrites the coordinate system (except the editor two-column
			// layout), the column position and both symmetries. The rows position is written only
			// while its field is hidden, so a value the user can see and pick is not overwritten.
			// For example, XInXOut with isRowsPositionVisible false sets both positions to Edge
			// and both symmetries to Symmetric. A method not listed here changes none of these
			// values.
			switch (positionType)
			{
				case PlateSizeMethodTypes.XInXOut:
					data.WriteEnum<CoordinateSystemMethod>((int)myID.CoordSystem + shiftId, CoordinateSystemMethod.Xforward_Yup);
					if (!isRowsPositionVisible)
						data.WriteEnum<PositionRelatedTo>((int)myID.RowsPosition + shiftId, PositionRelatedTo.Edge);
					data.WriteEnum<PositionRelatedTo>((int)myID.ColsPosition + shiftId, PositionRelatedTo.Edge);
					data.WriteEnum<Symmetry>((int)myID.RowsSymmetry + shiftId, Symmetry.Symmetric);
					data.WriteEnum<Symmetry>((int)myID.ColsSymmetry + shiftId, Symmetry.Symmetric);
					break;
				case PlateSizeMethodTypes.ZInYOut:
					data.WriteEnum<CoordinateSystemMethod>((int)myID.CoordSystem + shiftId, CoordinateSystemMethod.Xforward_Yup);
					if (!isRowsPositionVisible)
						data.WriteEnum<PositionRelatedTo>((int)myID.RowsPosition + shiftId, PositionRelatedTo.Edge);
					data.WriteEnum<PositionRelatedTo>((int)myID.ColsPosition + shiftId, PositionRelatedTo.Edge);
					data.WriteEnum<Symmetry>((int)myID.RowsSymmetry + shiftId, Symmetry.Full);
					data.WriteEnum<Symmetry>((int)myID.ColsSymmetry + shiftId, Symmetry.Full);
					break;
				case PlateSizeMethodTypes.LengthAndWidth:
					data.WriteEnum<CoordinateSystemMethod>((int)myID.CoordSystem + shiftId, CoordinateSystemMethod.Xforward_Yup);
					if (!isRowsPositionVisible)
						data.WriteEnum<PositionRelatedTo>((int)myID.RowsPosition + shiftId, PositionRelatedTo.Origin);
					data.WriteEnum<PositionRelatedTo>((int)myID.ColsPosition + shiftId, PositionRelatedTo.Origin);
					data.WriteEnum<Symmetry>((int)myID.RowsSymmetry + shiftId, Symmetry.Symmetric);
					data.WriteEnum<Symmetry>((int)myID.ColsSymmetry + shiftId, Symmetry.Symmetric);
					break;
				case PlateSizeMethodTypes.RadiusAndWidth:
					data.WriteEnum<CoordinateSystemMethod>((int)myID.CoordSystem + shiftId, CoordinateSystemMethod.Xforward_Yup);
					if (!isRowsPositionVisible)
						data.WriteEnum<PositionRelatedTo>((int)myID.RowsPosition + shiftId, PositionRelatedTo.Origin);
					data.WriteEnum<PositionRelatedTo>((int)myID.ColsPosition + shiftId, PositionRelatedTo.Origin);
					data.WriteEnum<Symmetry>((int)myID.RowsSymmetry + shiftId, Symmetry.Full);
					data.WriteEnum<Symmetry>((int)myID.ColsSymmetry + shiftId, Symmetry.Full);
					break;
				// The polar layout switches to polar coordinates and only fixes the polar
				// position. The grid positions and symmetries keep their stored values.
				case PlateSizeMethodTypes.RadiusAndAngle:
					data.WriteEnum<CoordinateSystemMethod>((int)myID.CoordSystem + shiftId, CoordinateSystemMethod.Polar);
					data.WriteEnum<PositionRelatedTo>((int)myID.PolarPosition + shiftId, PositionRelatedTo.Origin);
					break;
				case PlateSizeMethodTypes.LengthRadiusAndWidth:
					data.WriteEnum<CoordinateSystemMethod>((int)myID.CoordSystem + shiftId, CoordinateSystemMethod.Xforward_Yup);
					if (!isRowsPositionVisible)
						data.WriteEnum<PositionRelatedTo>((int)myID.RowsPosition + shiftId, PositionRelatedTo.TopEdge);
					data.WriteEnum<PositionRelatedTo>((int)myID.ColsPosition + shiftId, PositionRelatedTo.Origin);
					data.WriteEnum<Symmetry>((int)myID.RowsSymmetry + shiftId, Symmetry.Full);
					data.WriteEnum<Symmetry>((int)myID.ColsSymmetry + shiftId, Symmetry.Symmetric);
					break;
				case PlateSizeMethodTypes.EditorTwoColumnLayout:
					if (!isRowsPositionVisible)
						data.WriteEnum<PositionRelatedTo>((int)myID.RowsPosition + shiftId, PositionRelatedTo.Origin);
					data.WriteEnum<PositionRelatedTo>((int)myID.ColsPosition + shiftId, PositionRelatedTo.Origin);
					data.WriteEnum<Symmetry>((int)myID.RowsSymmetry + shiftId, Symmetry.Full);
					data.WriteEnum<Symmetry>((int)myID.ColsSymmetry + shiftId, Symmetry.Full);
					break;
			}

			ret.UnVisibility[(int)myID.ColsGridType + shiftId] = true;
			ret.UnVisibility[(int)myID.RowsPosition + shiftId] = !isRowsPositionVisible;
			ret.UnVisibility[(int)myID.ColsPosition + shiftId] = true;
			ret.UnVisibility[(int)myID.RowsSymmetry + shiftId] = true;
			ret.UnVisibility[(int)myID.ColsSymmetry + shiftId] = true;
			ret.UnVisibility[(int)myID.PolarPosition + shiftId] = true;

			// The mode read here is the one just forced above, so the visibility of the polar and
			// grid fields follows the sizing method.
			var method = data.ReadEnum<CoordinateSystemMethod>((int)myID.CoordSystem + shiftId);
			switch (method)
			{
				case CoordinateSystemMethod.Xforward_Yup:
					ret.UnVisibility[(int)myID.PolarRadii + shiftId] = true;
					ret.UnVisibility[(int)myID.PolarAngles + shiftId] = true;
					ret.UnVisibility[(int)myID.PolarCounts + shiftId] = true;
					ret.UnVisibility[(int)myID.PolarInput + shiftId] = true;

					var colsSymmetry = data.ReadEnum<Symmetry>((int)myID.ColsSymmetry + shiftId);
					var rowsSymmetry = data.ReadEnum<Symmetry>((int)myID.RowsSymmetry + shiftId);
					var rowsPosition = data.ReadEnum<PositionRelatedTo>((int)myID.RowsPosition + shiftId);
					var colsPosition = data.ReadEnum<PositionRelatedTo>((int)myID.ColsPosition + shiftId);
					// A negative grid stays visible only when its position is Edge and its
					// symmetry is Full. For example, RowsPosition Edge with Full symmetry shows
					// RowsNegative, while Origin or Symmetric hides it.
					ret.UnVisibility[(int)myID.RowsNegative + shiftId] = (rowsPosition != PositionRelatedTo.Edge) || (rowsSymmetry != Symmetry.Full);
					ret.UnVisibility[(int)myID.ColumnsNegative + shiftId] = (colsPosition != PositionRelatedTo.Edge) || (colsSymmetry != Symmetry.Full);
					break;

				// polar
				case CoordinateSystemMethod.Polar:
					ret.UnVisibility[(int)myID.Rows + shiftId] = true;
					ret.UnVisibility[(int)myID.RowsNegative + shiftId] = true;
					ret.UnVisibility[(int)myID.Columns + shiftId] = true;
					ret.UnVisibility[(int)myID.ColumnsNegative + shiftId] = true;
					ret.UnVisibility[(int)myID.RowsGridType + shiftId] = true;
					switch (polarInputType)
					{
						case PolarInputType.Length:
							ret.UnVisibility[(int)myID.PolarAngles + shiftId] = true;
							break;
						case PolarInputType.Number:
							ret.UnVisibility[(int)myID.PolarCounts + shiftId] = true;
							break;
					}
					break;				
			}


			// These ids are the geometry fields whose enabled state depends on the editor data.
			// The helper changes only the ids that are still visible or have no entry yet.
			var right = new List<int>() { (int)myID.CoordSystem + shiftId, (int)myID.PolarRadii + shiftId,
									  (int)myID.PolarAngles + shiftId,   (int)myID.PolarCounts + shiftId,
									  (int)myID.Rows + shiftId,          (int)myID.RowsNegative + shiftId,
									  (int)myID.Columns + shiftId,       (int)myID.ColumnsNegative + shiftId,
									  (int)myID.RowsGridType + shiftId,  (int)myID.ColsGridType + shiftId };

			var anchoringEditorData = data.ReadObject<AnchoringEditorData2>((int)myID.ConnectorEditor + shiftId);
			SetVisibilityRelatedToAnchoringEditor(ret, right, anchoringEditorData);

			ret.UnVisibility[(int)myID.UniqueType + shiftId] = true;
			// The mode stored by AddMyDefine is written back on every pass, so the field always
			// matches the instance regardless of what FromCM wrote.
			data.WriteEnum<UniqueType>((int)myID.UniqueType + shiftId, uniqueType);
			// In Longitudinal and Transverse mode both symmetries are forced to Full, overriding
			// what the sizing method set above. The edge-distance fields are shown only in these
			// two modes, and Transverse mode also hides the longitudinal one.
			if (uniqueType == UniqueType.Longitudinal || uniqueType == UniqueType.Transverse)
			{
				data.WriteEnum<Symmetry>((int)myID.RowsSymmetry + shiftId, Symmetry.Full);
				data.WriteEnum<Symmetry>((int)myID.ColsSymmetry + shiftId, Symmetry.Full);
				if (uniqueType == UniqueType.Transverse)
				{
					ret.UnVisibility[(int)myID.LongitudinalEdgeDistance + shiftId] = true;
				}
			}
			else
			{
				ret.UnVisibility[(int)myID.TransverseEdgeDistance + shiftId] = true;
				ret.UnVisibility[(int)myID.LongitudinalEdgeDistance + shiftId] = true;
			}

			// An empty or missing transverse string is replaced by "0". A string with more than
			// two tokens is cut to its first two, for example "0.035 0.04 0.05" becomes "0.035
			// 0.04". ToCM reads at most two values either way.
			string myTE = data.ReadString((int)myID.TransverseEdgeDistance + shiftId);
			if (string.IsNullOrEmpty(myTE))
			{
				myTE = "0";
				data.WriteString((int)myID.TransverseEdgeDistance + shiftId, myTE);
			}
			var myTE_parts = myTE.Split(valueSeparator, StringSplitOptions.RemoveEmptyEntries);
			if (myTE_parts.Length > 2)
			{
				myTE = string.Join(valueSeparator[0], myTE_parts.Take(2));
				data.WriteString((int)myID.TransverseEdgeDistance + shiftId, myTE);
			}
			// The longitudinal string is normalized the same way as the transverse one.
			string myLE = data.ReadString((int)myID.LongitudinalEdgeDistance + shiftId);
			if (string.IsNullOrEmpty(myLE))
			{
				myLE = "0";
				data.WriteString((int)myID.LongitudinalEdgeDistance + shiftId, myLE);
			}
			var myLE_parts = myLE.Split(valueSeparator, StringSplitOptions.RemoveEmptyEntries);
			if (myLE_parts.Length > 2)
			{
				myLE = string.Join(valueSeparator[0], myLE_parts.Take(2));
				data.WriteString((int)myID.LongitudinalEdgeDistance + shiftId, myLE);
			}
			return string.Empty;
		}

		public void ToCM(FasteningData cmdData, LibItemData libData, IConnectionEditorContext context)
		{
			// Leaves the custom LCS point and angle untouched unless the stored custom LCS switch
			// is on.
			ToCM(cmdData, libData, context, false);
		}

		/// <summary>
		/// Reads every field back into the fastening data. FastenerName is rebuilt as "#" plus the
		/// stored assembly Id, the form FromCM parses. When setCustomLcs is true, the custom point
		/// and angle are copied even while the switch is off; otherwise the existing values in
		/// cmdData stay.
		/// </summary>
		public void ToCM(FasteningData cmdData, LibItemData libData, IConnectionEditorContext context, bool setCustomLcs)
		{
			cmdData.FastenerName = "#" + libData.ReadObject<BoltAssemblyOpCmdProp>((int)myID.ConnectorName + shiftId).Id.ToString();

			cmdData.CoordinateSystem = libData.ReadEnum<CoordinateSystemMethod>((int)myID.CoordSystem + shiftId);
			cmdData.IsCustomLcs = libData.ReadBool((int)myID.IsCustomLcs + shiftId);

			if (cmdData.IsCustomLcs || setCustomLcs)
			{
				var customLcsPoint = (System.Windows.Point)libData.ReadObject<GALVENO.UI.Common.PointClass>((Int32)myID.CustomLcsPoint + shiftId);
				cmdData.CustomLcsPoint = customLcsPoint;
				cmdData.CustomLcsAngle = libData.ReadDouble((int)myID.CustomLcsAngle + shiftId);
			}
			
			cmdData.RowsSymmetry = libData.ReadEnum<Symmetry>((int)myID.RowsSymmetry + shiftId);
			cmdData.ColsSymmetry = libData.ReadEnum<Symmetry>((int)myID.ColsSymmetry + shiftId);
			cmdData.RowsPosition = libData.ReadEnum<PositionRelatedTo>((int)myID.RowsPosition + shiftId);
			cmdData.ColsPosition = libData.ReadEnum<PositionRelatedTo>((int)myID.ColsPosition + shiftId);
			cmdData.Rows = libData.ReadObject<NumberGroups>((int)myID.Rows + shiftId);
			cmdData.RowsNegative = libData.ReadObject<NumberGroups>((int)myID.RowsNegative + shiftId);
			// The column grids are read crosswise under the same condition that FromCM uses to
			// store them crosswise.
			if (cmdData.ColsPosition == PositionRelatedTo.Edge && cmdData.ColsSymmetry != Symmetry.Symmetric)
			{
				cmdData.Cols = libData.ReadObject<NumberGroups>((int)myID.ColumnsNegative + shiftId);
				cmdData.ColsNegative = libData.ReadObject<NumberGroups>((int)myID.Columns + shiftId);				
			}
			else
			{
				cmdData.Cols = libData.ReadObject<NumberGroups>((int)myID.Columns + shiftId);
				cmdData.ColsNegative = libData.ReadObject<NumberGroups>((int)myID.ColumnsNegative + shiftId);				
			}
			cmdData.Angles = libData.ReadObject<NumberGroups>((int)myID.PolarAngles + shiftId);
			cmdData.Counts = libData.ReadObject<Integers>((int)myID.PolarCounts + shiftId);
			cmdData.Radii = libData.ReadObject<NumberGroups>((int)myID.PolarRadii + shiftId);
			cmdData.PolarPosition = libData.ReadEnum<PositionRelatedTo>((int)myID.PolarPosition + shiftId);
			// The polar input comes from the constructor, not from the stored PolarInput field.
			cmdData.PolarInput = polarInputType;

			cmdData.RowsGridType = libData.ReadEnum<ConnectorGridType>((int)myID.RowsGridType + shiftId);
			cmdData.ColsGridType = libData.ReadEnum<ConnectorGridType>((int)myID.ColsGridType + shiftId);
			cmdData.ShearPlaneThread = libData.ReadBool((int)myID.ShearPlaneThread + shiftId);
			cmdData.BoltInteraction = libData.ReadEnum<BoltShearType>((int)myID.BoltInteraction + shiftId);

			cmdData.AnchorLength = libData.ReadDouble((int)myID.AnchorLength + shiftId);
			cmdData.AnchorTypeData = libData.ReadEnum<AnchorType>((int)myID.AnchorTypeData + shiftId);
			cmdData.AnchorTypeDataSize = libData.ReadDouble((int)myID.AnchorTypeSize + shiftId);

			var cmdDataEditor = libData.ReadObject<AnchoringEditorData2>((int)myID.ConnectorEditor + shiftId);
			// Editor data is replaced only when the field holds an object, so a null leaves the
			// editor data already in cmdData.
			if (cmdDataEditor != null)
			{
				cmdData.EditorData = cmdDataEditor;
			}

            cmdData.BoltStartOffest = libData.ReadDouble((int)myID.BoltStartOffest + shiftId);
            cmdData.BoltEndOffset = libData.ReadDouble((int)myID.BoltEndOffset + shiftId);

            cmdData.UniqueType = libData.ReadEnum<UniqueType>((int)myID.UniqueType + shiftId);
			IEnumerable<string> TEDsplit = libData.ReadString((int)myID.TransverseEdgeDistance + shiftId).Split(valueSeparator, StringSplitOptions.RemoveEmptyEntries).ToList().Take(2);
			var TEDvals = new List<double>(2);
			TEDsplit.ForEach(v => TEDvals.Add(Convert.ToDouble(v, CultureInfo.InvariantCulture)));
			cmdData.TransverseEdgeDistance = TEDvals;
			IEnumerable<string> LEDsplit = libData.ReadString((int)myID.LongitudinalEdgeDistance + shiftId).Split(valueSeparator, StringSplitOptions.RemoveEmptyEntries).ToList().Take(2);
			var LEDvals = new List<double>(2);
			LEDsplit.ForEach(v => LEDvals.Add(Convert.ToDouble(v, CultureInfo.InvariantCulture)));
			cmdData.LongitudinalEdgeDistance = LEDvals;
		}

		/// <summary>
		/// Returns the raw record of the editor field as stored in libData.Data, without conversion
		/// to AnchoringEditorData2.
		/// </summary>
		public DataRec AnchoringEditorData(LibItemData libData)
		{
			return libData.Data[(int)myID.ConnectorEditor + shiftId];
		}

		/// <summary>
		/// Hides the thread-in-shear-plane and shear-transfer fields through
		/// LibCmdTools.SetVisibilityFor, leaving every other field as it is.
		/// </summary>
		public void HideShearProperties(Dictionary<int, bool?> unVisibility)
		{
			LibCmdTools.SetVisibilityFor((int)myID.ShearPlaneThread + shiftId, true, unVisibility);
			LibCmdTools.SetVisibilityFor((int)myID.BoltInteraction + shiftId, true, unVisibility);
		}

		void ILibCmdSubItem<FasteningData>.AddMyDefine(LibItemDefine def, IConnectionEditorContext context, IUnitsProvider unitsProvider)
		{
			// The interface path always registers a bolt block with the context's rounding and the
			// defaults of the longer overload, so headers use the Rows and Positions captions, the
			// uniqueness mode is Nonunique and polar input is off.
			AddMyDefine(def, Fastener.Bolt, context.Rounding);
		}

		string ILibCmdSubItem<FasteningData>.MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret, ref bool bChangeData)
		{
			// The interface path validates with default(PlateSizeMethodTypes), so the method
			// forced on the fields is whichever case matches the enum's zero value, if any. The
			// rows-position field stays hidden.
			return MyValidate(initialize, data, context, ret, default(PlateSizeMethodTypes), ref bChangeData);
		}

		void ILibCmdSubItem<FasteningData>.SetVisibility(bool? unvisibility, LibItemData data, Dictionary<int, bool?> unVisibility)
		{
			// Passes the myID enum, the single visibility value and shiftId to
			// LibCmdTools.SetVisibilityForAll.
			LibCmdTools.SetVisibilityForAll<myID>(unvisibility, unVisibility, shiftId);
		}

		public void HideAll(Dictionary<int, bool?> unVisibility)
		{
			// Same call as the interface SetVisibility with the value fixed to true.
			LibCmdTools.SetVisibilityForAll<myID>(true, unVisibility, shiftId);
		}

		/// <summary>
		/// Writes both shear settings directly, with no visibility change. MyValidate still hides
		/// BoltInteraction for anchors.
		/// </summary>
		public void SetShearProperties(LibItemData libData, bool shearPlaneThread, BoltShearType BoltShearType)
		{
			libData.WriteBool((int)myID.ShearPlaneThread + shiftId, shearPlaneThread);
			libData.WriteEnum<BoltShearType>((int)myID.BoltInteraction + shiftId, BoltShearType);
		}

		public bool IsFromOpenModel(LibItemData libData)
		{
			return libData.ReadBool((int)myID.IsFromOpenModel + shiftId);
		}

		/// <summary>
		/// Only changes which anchor fields the next MyValidate shows. Field definitions and stored
		/// values stay as they are.
		/// </summary>
		public void ChangeType(Fastener newType)
		{
			type = newType;
		}

		// validates non-negative values of connector positions
		// returns error message, or null
		public string ValidateNonNegativePositions(LibItemData libData, bool validateRows, bool validateColumns)
		{
			if (validateRows)
			{
				if (ContainsNegativeValue(libData.ReadObject<NumberGroups>((int)myID.Rows + shiftId)))
					return Properties.Resources.NegativeConnectorPositionErrMsg;
				if (ContainsNegativeValue(libData.ReadObject<NumberGroups>((int)myID.RowsNegative + shiftId)))
					return Properties.Resources.NegativeConnectorPositionErrMsg;
			}
			if (validateColumns)
			{
				var colsSymmetry = libData.ReadEnum<Symmetry>((int)myID.ColsSymmetry + shiftId);
				NumberGroups cols, colsNeg;
				var colPos = libData.ReadEnum<PositionRelatedTo>((int)myID.ColsPosition + shiftId);
				if (colPos == PositionRelatedTo.Edge && colsSymmetry != Symmetry.Symmetric)
				{
					cols = libData.ReadObject<NumberGroups>((int)myID.ColumnsNegative + shiftId);
					colsNeg = libData.ReadObject<NumberGroups>((int)myID.Columns + shiftId);
				}
				else
				{
					cols = libData.ReadObject<NumberGroups>((int)myID.Columns + shiftId);
					colsNeg = libData.ReadObject<NumberGroups>((int)myID.ColumnsNegative + shiftId);
				}
				if (ContainsNegativeValue(cols))
					return Properties.Resources.NegativeConnectorPositionErrMsg;
				if (ContainsNegativeValue(colsNeg))
					return Properties.Resources.NegativeConnectorPositionErrMsg;
			}
			return null;
		}

		private static bool ContainsNegativeValue(NumberGroups rows)
		{
			// Flattens all groups and finds the first entry for which IsLesser(0) holds. The
			// result is true when such an entry was found.
			var negativeValue = rows.SelectMany(g => g).FirstOrDefault(v => v.Value.IsLesser(0));
			return negativeValue != null;
		}

		/// <summary>
		/// Sets the geometry ids to false, or to null when any bolt grid in the editor data carries
		/// the IgnoreBolts flag. Only ids without an entry or with an entry of false are changed,
		/// so a field already hidden with true stays hidden. With null editor data the value stays
		/// false.
		/// </summary>
		private static void SetVisibilityRelatedToAnchoringEditor(ValidateResult ret, IList<int> ids, AnchoringEditorData2? connectorEditorData)
		{
			bool? disabled = false;
			if (connectorEditorData != null)
			{
				var isManuallyEdited = connectorEditorData.BoltGrids.Any(bg => (bg.MyFlags & BoltGridEditorData.Flags.IgnoreBolts) > 0);
				if (isManuallyEdited)
				{
					disabled = null;
				}
			}

			foreach (var id in ids)
			{
				bool? val;
				if (ret.UnVisibility.TryGetValue(id, out val))
				{
					if (val == false)
					{
						ret.UnVisibility[id] = disabled;
					}
				}
				else
				{
					ret.UnVisibility[id] = disabled;
				}
			}
		}
	}
}
