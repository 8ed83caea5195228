/*
 * Defines the editable parameters for a set of bolts or anchors laid out on grid lines, fills them
 * from an AnchoringData object, and copies them into the fastener parameters of a
 * BasePlateWithEquivalentStrut item. AddMyDefine registers each parameter under a myID key and
 * stores the fastener kind in a field. FromCM later reads that field to decide which kind-specific
 * values to write, so AddMyDefine must run first on the same instance. Grid positions are kept as
 * space-separated strings scaled by 1000 and read back with AnchorGridScale. ConvertToFasteners
 * chooses which stored grids to read from the plate sizing method and writes each list as number
 * groups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.ApplicationSettings.PreDesign.Result;
using SyneLin.Connections.Data;
using SyneLin.Connections.Data.PlateEditor;
using SyneLin.WsLib;
using SyneLin.Common;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Parameters;
using ConModeler.Properties;
using GALVENO;
using CI.Common;
using CI.ApplicationSettings;
using CI.ApplicationSettings.PreDesign;
using BoltShearType = SyneLin.Connections.Data.BoltShearType;
using AnchorType = SyneLin.Connections.Data.AnchorType;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Serves as the ILibCmdSubItem&lt;AnchoringData&gt; for connector layouts. The interface's
	/// AddMyDefine goes through the explicit implementation below, which always defines a bolt
	/// layout, so the anchor parameters appear only when the public overload is called with
	/// Fastener.Anchor.
	/// </summary>
	public class ConnectorsSubLibCmd : ILibCmdSubItem<AnchoringData>
	{
		#region myPrivateEnum

		/// <summary>
		/// Each value is cast to int and used as the parameter key in LibItemDefine and
		/// LibItemData, so every member must keep a distinct value. The enum is also passed as a
		/// type argument to LibCmdTools.SetVisibilityForAll by SetVisibility and HideAll.
		/// </summary>
		public enum myID
		{
			ConnectorsGroup = 200,
			ConnectorName = 201,
			IsSymetrical = 202,
			HorizontalGridLinesTop = 203,
			VerticalGridLinesLeft = 204,
			HorizontalGridLinesBottom = 205,
			VerticalGridLinesRight = 206,
			AnchorLength = 207,
			ConnectorEditor = 208,
			HorizontalGridLines = 209,
			VerticalGridLines = 210,
			HorizontalGridLinesSym = 211,
			VerticalGridLinesSym = 212,
			ShearPlaneThread = 213,
			CircularLayerRadius = 214,
			NumberOfAnchors=215,
			ApplyInteractionBolt=216,
			AnchorTypeData=217,
			AnchorTypeDataSize=218,
		};

		#endregion myPrivateEnum
		/// <summary>
		/// Inverse of the factor 1000 used when grid lists are written as strings, so a stored "50"
		/// is evaluated back as 0.05.
		/// </summary>
		private const double AnchorGridScale = 0.001;

		/// <summary>
		/// Set by AddMyDefine and read by FromCM to pick the bolt-only or anchor-only values;
		/// before AddMyDefine runs it holds the enum's default value.
		/// </summary>
		private Fastener type;

		private IUnitsProvider myUnitsProvider;

		#region Constructors


        public ConnectorsSubLibCmd(IUnitsProvider units)
		{
            myUnitsProvider = units;
		}

		#endregion Constructors

		#region Methods

		#region ILibCmdSubItem<AnchoringData> Members

		/// <summary>
		/// Add extrenal refs
		/// </summary>
		/// <param name="libData"></param>
		/// <param name="context"></param>
		/// <param name="result">list to fill external refs to</param>
		/// <returns></returns>
		public bool AddExternalRefs(LibItemData libData, IConnectionEditorContext context, IList<ExternalRefData> result)
		{
			// The path is "#" followed by the bolt assembly Id, for example Id 12 gives "#12",
			// which is the same form FromCM parses back after the '#'.
			result.Add(new ExternalRefData()
			{
				Type = ExternalRefType.BoltAssembly,
				VariableName = myID.ConnectorName.ToString(),
				Path = "#" + libData.ReadObject<BoltAssemblyOpCmdProp>((int) myID.ConnectorName).Id.ToString()
			});

			return true;
		}

		public void AddMyDefine(LibItemDefine def, Fastener type, PreferredRounding rounding)
		{
			var cultureInfo = System.Globalization.CultureInfo.InvariantCulture;
			// Each default starts as a length in metres, is rounded by DefaultSizeHelper,
			// multiplied by 1000 and printed with one decimal; for example 0.030, if rounding
			// keeps it, becomes "30.0", and -0.030 becomes "-30.0". The invariant culture keeps a
			// dot as the decimal separator whatever the machine culture is, because these strings
			// are later parsed as lists of numbers.
			String defaultWidth = (DefaultSizeHelper.GetClosestDefaultSize(-0.030, rounding) * 1000).ToString("F1", cultureInfo);
			String defaultHeight = (DefaultSizeHelper.GetClosestDefaultSize(0.030, rounding) * 1000).ToString("F1", cultureInfo);
			String defaultTopAnchor = (DefaultSizeHelper.GetClosestDefaultSize(0.020, rounding) * 1000).ToString("F1", cultureInfo);
			String defaultHorizontalGridLines = (DefaultSizeHelper.GetClosestDefaultSize(0.050, rounding) * 1000).ToString("F1", cultureInfo);
			String defaultWidthSym = (DefaultSizeHelper.GetClosestDefaultSize(-0.050, rounding) * 1000).ToString("F1", cultureInfo);

			// Remembered for FromCM, which has no fastener argument of its own.
			this.type = type;

			string elementsDescription;
			String anchorTypeToolTip;
			String topAnchors;
			String leftAnchors;
			String bottomAnchors;
			String rightAnchors;

			// Bolts start every side grid at the rounded -0.030 value and anchors at the rounded
			// 0.020 value. Any other fastener kind throws before any parameter has been added to
			// def.
			switch (type)
			{
				case Fastener.Bolt:
					elementsDescription = Resources.Bolts;
					anchorTypeToolTip = Resources.Cmd_BoltTypeTT;
					topAnchors = leftAnchors = bottomAnchors = rightAnchors = defaultWidth;
					break;

				case Fastener.Anchor:
					elementsDescription = Resources.AnchorsCaption;
					anchorTypeToolTip = Resources.Cmd_AnchorTypeTT;
					topAnchors = leftAnchors = bottomAnchors = rightAnchors = defaultTopAnchor;
					break;

				default:
					throw new NotImplementedException();
			}

			def.AddGroupe((int)myID.ConnectorsGroup, elementsDescription, String.Empty);
			def.AddObject<BoltAssemblyOpCmdProp>((int)myID.ConnectorName, Resources.TypeCaption,
				anchorTypeToolTip, new BoltAssemblyOpCmdProp(), true, TypeUnit.NoUnit);

			// Anchor-only parameters: the length and the type size both default to 0.1 in length
			// units, and the anchor type starts as Undefined.
			if (type == Fastener.Anchor)
			{
				def.AddDouble((int)myID.AnchorLength, Resources.AnchorLengthCaption,
						Resources.AnchorLengthTT, 0.1, TypeUnit.Length);
				def.AddEnum<AnchorType>((int)myID.AnchorTypeData, Resources.AnchorTypeData, Resources.AnchorTypeDataTT, AnchorType.Undefined,
					LibCmdDefines.AnchorTypes);
                def.AddDouble((int)myID.AnchorTypeDataSize, Resources.AnchorTypeDataSize, Resources.AnchorTypeDataSizeTT, 0.1, TypeUnit.Length);
			}

			// The four side grids each hold a list of positions as one string, sharing the same
			// converter and "NoFormat" arguments as the other grid strings below.
			def.AddString((int) myID.HorizontalGridLinesTop, Resources.AnchorsTopCaption, Resources.AnchorsTopTT,
			              topAnchors, TypeUnit.Length,
			              "ConModeler ConModeler.ConnectionPlugIn.View.ListOfDoubleStringConverter1000",
			              "NoFormat");
			def.AddString((int) myID.VerticalGridLinesLeft, Resources.AnchorsLeftCaption, Resources.AnchorsLeftTT,
			              leftAnchors, TypeUnit.Length,
			              "ConModeler ConModeler.ConnectionPlugIn.View.ListOfDoubleStringConverter1000",
			              "NoFormat");
			def.AddString((int) myID.HorizontalGridLinesBottom, Resources.AnchorsBottomCaption, Resources.AnchorsBottomTT,
			              bottomAnchors, TypeUnit.Length,
			              "ConModeler ConModeler.ConnectionPlugIn.View.ListOfDoubleStringConverter1000",
			              "NoFormat");
			def.AddString((int) myID.VerticalGridLinesRight, Resources.AnchorsRightCaption, Resources.AnchorsRightTT,
			              rightAnchors, TypeUnit.Length,
			              "ConModeler ConModeler.ConnectionPlugIn.View.ListOfDoubleStringConverter1000",
			              "NoFormat");

			// The full horizontal grid defaults to the negative and positive value together, for
			// example "-50.0 50.0", while the Sym variant below holds only the positive half
			// "50.0". This matches FromCM, which fills the Sym keys with the non-negative values
			// only.
			def.AddString((int)myID.HorizontalGridLines, Resources.ConnectorsHorizontalGrid, Resources.ConnectorsHorizontalGridTT,
						  $"{defaultWidthSym} {defaultHorizontalGridLines}", TypeUnit.Length,
						  "ConModeler ConModeler.ConnectionPlugIn.View.ListOfDoubleStringConverter1000",
						  "NoFormat");
			def.AddString((int)myID.VerticalGridLines, Resources.ConnectorsVerticalGrid, Resources.ConnectorsVerticalGridTT,
						  $"{defaultWidth} {defaultHeight}", TypeUnit.Length,
						  "ConModeler ConModeler.ConnectionPlugIn.View.ListOfDoubleStringConverter1000",
						  "NoFormat");
			def.AddString((int)myID.HorizontalGridLinesSym, Resources.ConnectorsHorizontalGrid,
						  Resources.ConnectorsHorizontalGridTT,
						  defaultHorizontalGridLines, TypeUnit.Length,
						  "ConModeler ConModeler.ConnectionPlugIn.View.ListOfDoubleStringConverter1000",
						  "NoFormat");
			def.AddString((int)myID.VerticalGridLinesSym, Resources.ConnectorsVerticalGrid,
						  Resources.ConnectorsVerticalGridTT,
						  defaultHeight, TypeUnit.Length,
						  "ConModeler ConModeler.ConnectionPlugIn.View.ListOfDoubleStringConverter1000",
						  "NoFormat");
			// The circular layout reuses the horizontal grid default as its radius, and the anchor
			// count starts at "1" with no unit.
			def.AddString((int)myID.CircularLayerRadius, Resources.Cmd_Radius,
							Resources.Cmd_Radius,
							defaultHorizontalGridLines, TypeUnit.Length,
							"ConModeler ConModeler.ConnectionPlugIn.View.ListOfDoubleStringConverter1000",
							"NoFormat");
			def.AddString((int)myID.NumberOfAnchors, Resources.Cmd_Number,
							Resources.Cmd_Number,
							"1", TypeUnit.NoUnit, null, null);
			def.AddBool((int)myID.ShearPlaneThread, Resources.ShearPlaneThread, Resources.ShearPlaneThreadTT, true);

			// Only bolts get the shear force transfer choice, defaulting to interaction of shear,
			// bearing and slip capacity.
			if (type == Fastener.Bolt)
			{
				def.AddEnum<BoltShearType>((int)myID.ApplyInteractionBolt, Resources.Cmd_Bolt_ShearForceTransfer,
					Resources.Cmd_Bolt_ShearForceTransferTT, BoltShearType.InteractionShearBearingSlipCapacity,
					LibCmdDefines.BoltShearTypes);
			}

			// The plate editor object is added last, starting from AnchoringEditorData2.Default.
			def.AddObject<AnchoringEditorData2>((int) myID.ConnectorEditor, Resources.PlateEditor, String.Empty,
			                                   AnchoringEditorData2.Default, true, TypeUnit.NoUnit);
		}

		/// <summary>
		/// Copies an AnchoringData object into libData. It returns at once, leaving libData
		/// unchanged, when the anchor name is null, empty or starts with "Default".
		/// </summary>
		public void FromCM(LibItemData libData, AnchoringData cmdData, IConnectionEditorContext context)
		{
			if (string.IsNullOrEmpty(cmdData.AnchorName) || cmdData.AnchorName.StartsWith("Default"))
			{
				return;
			}

			var approp = libData.ReadObject<BoltAssemblyOpCmdProp>((int)myID.ConnectorName);
			// A name such as "#12" is taken as the bolt assembly Id 12; text after the '#' that is
			// not an integer makes Int32.Parse throw a FormatException.
			if (cmdData.AnchorName[0] == '#')
			{
				approp.Id = Int32.Parse(cmdData.AnchorName.Substring(1));
				libData.WriteObject((int)myID.ConnectorName, approp);
			}
			else
			{
				// Any other name is replaced by the first bolt assembly key in the workspace;
				// First throws InvalidOperationException if that collection is empty.
				var key = context.DataWs.BoltAssembly.First().Key;
				approp.Id = key;
				libData.WriteObject((int)myID.ConnectorName, approp);
			}

			// layout
			string stringValueAnchors = LibCmdTools.DoublesToString(cmdData.HorizontalGridLinesTop, 1000, "F0");
			// Each list is scaled by 1000 and printed with no decimals, for example 0.045 becomes
			// "45". stringValueAnchors is reused, so each write must follow the conversion it
			// belongs to.
			libData.WriteString((int) myID.HorizontalGridLinesTop, stringValueAnchors);
			stringValueAnchors = LibCmdTools.DoublesToString(cmdData.VerticalGridLinesRight, 1000, "F0");
			libData.WriteString((int) myID.VerticalGridLinesRight, stringValueAnchors);
			stringValueAnchors = LibCmdTools.DoublesToString(cmdData.HorizontalGridLinesBottom, 1000, "F0");
			libData.WriteString((int) myID.HorizontalGridLinesBottom, stringValueAnchors);
			// The bottom grid string also fills the full horizontal grid key, and the left grid
			// string below also fills the full vertical grid key.
			libData.WriteString((int) myID.HorizontalGridLines, stringValueAnchors);
			stringValueAnchors = LibCmdTools.DoublesToString(cmdData.VerticalGridLinesLeft, 1000, "F0");
			libData.WriteString((int) myID.VerticalGridLinesLeft, stringValueAnchors);
			libData.WriteString((int) myID.VerticalGridLines, stringValueAnchors);

			// The symmetric keys keep only non-negative values; for example {-0.05, 0.05} is
			// stored as "50".
			stringValueAnchors = LibCmdTools.DoublesToString(
				cmdData.HorizontalGridLinesBottom.Where(v => v >= 0),
				1000, "F0");
			libData.WriteString((int)myID.HorizontalGridLinesSym, stringValueAnchors);

			stringValueAnchors = LibCmdTools.DoublesToString(
				cmdData.VerticalGridLinesLeft.Where(v => v >= 0),
				1000, "F0");
			libData.WriteString((int)myID.VerticalGridLinesSym, stringValueAnchors);

			libData.WriteBool((int)myID.ShearPlaneThread, cmdData.ShearPlaneThread);

			// The branch depends on the type field set by AddMyDefine, not on cmdData.
			if(type == Fastener.Bolt)
			{
				libData.WriteEnum<BoltShearType>((int) myID.ApplyInteractionBolt, cmdData.ApplyBoltShearType);
			}
			if(type == Fastener.Anchor)
			{
				libData.WriteDouble((int)myID.AnchorLength, cmdData.AnchorLength);
				libData.WriteEnum<AnchorType>((int)myID.AnchorTypeData, cmdData.AnchorTypeData);
				libData.WriteDouble((int)myID.AnchorTypeDataSize, cmdData.AnchorTypeDataSize);
			}
		}

        /// <summary>
        /// Validate my props.
        /// </summary>
        /// <param name="initialize">true: force evaluate filled array</param>
        /// <param name="data">data to validate</param>
        /// <param name="context">context</param>
        /// <param name="ret">result for return</param>
        /// <returns></returns>
        public String MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret, PlateSizeMethodTypes positionType, ref bool bChangeData)
        {
			// Marks every myID parameter as hidden, whatever the arguments are, and returns an
			// empty string as the message.
			HideAll(ret.UnVisibility);

			return string.Empty;
		}

		public void ToCM(AnchoringData cmdData, LibItemData libData, IConnectionEditorContext context)
		{
			throw new NotFiniteNumberException();
		}

		public void ToCM(AnchoringData cmdData, LibItemData libData, IConnectionEditorContext context, PlateSizeMethodTypes positionType)
        {
		}

		#region Private Members

		/// <summary>
		/// Always defines a bolt layout and uses the rounding from the context; the unitsProvider
		/// argument plays no part in it.
		/// </summary>
		void ILibCmdSubItem<AnchoringData>.AddMyDefine(LibItemDefine def, IConnectionEditorContext context, IUnitsProvider unitsProvider)
		{
			AddMyDefine(def, Fastener.Bolt, context.Rounding);
		}

		string ILibCmdSubItem<AnchoringData>.MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret, ref bool bChangeData)
		{
			// Forwards to the public overload with the default PlateSizeMethodTypes value.
			return MyValidate(initialize, data, context, ret, default(PlateSizeMethodTypes), ref bChangeData);
		}

		void ILibCmdSubItem<AnchoringData>.SetVisibility(bool? unvisibility, LibItemData data, Dictionary<int, bool?> unVisibility)
		{
			// Passes the caller's visibility value on for every myID key.
			LibCmdTools.SetVisibilityForAll<myID>(unvisibility, unVisibility, 0);
		}

		public void HideAll(Dictionary<int, bool?> unVisibility)
		{
			// Passing true sets every myID key to hidden.
			LibCmdTools.SetVisibilityForAll<myID>(true, unVisibility, 0);
		}

		/// <summary>
		/// Replaces commas with spaces in all eight grid strings, for example "30,60" becomes "30
		/// 60", and writes back only the strings that changed. It returns true if at least one
		/// string was rewritten.
		/// </summary>
		public bool UpdateCommaSeparatedValuesToSpaceSeparated(LibItemData data)
		{
			int[] ids = new int[]
			{
				(int)myID.HorizontalGridLinesTop,
				(int)myID.VerticalGridLinesLeft,
				(int)myID.HorizontalGridLinesBottom,
				(int)myID.VerticalGridLinesRight,
				(int)myID.HorizontalGridLines,
				(int)myID.VerticalGridLines,
				(int)myID.HorizontalGridLinesSym,
				(int)myID.VerticalGridLinesSym
			};
			bool bReturnValue = false;
			foreach (int id in ids)
			{
				var str = data.ReadString(id);
				if (str.Contains(','))
				{
					str = str.Replace(',', ' ');
					data.WriteString(id, str);
					bReturnValue = true;
				}
			}

			return bReturnValue;
		}

		/// <summary>
		/// Gives every listed key the same value and overwrites any entry already present.
		/// </summary>
		private static void SetUnvisibility(IList<myID> @for, bool? unvisibility, Dictionary<int, bool?> unVisibility)
		{
			foreach (int item in @for)
			{
				unVisibility[item] = unvisibility;
			}
		}

		/// <summary>
		/// Sorts the caller's list in place, so only neighbouring values have to be compared, and
		/// compares them with Extension.IsEqual at a tolerance of 0.005. The first pair found equal
		/// returns the overlap message. Lists with zero or one value return null.
		/// </summary>
		private static string ValidateConnectorPositions(List<double> doubles)
		{
			if (doubles.Count > 1)
			{
				doubles.Sort();
				double prev = doubles[0];
				for (int i = 1; i < doubles.Count; i++)
				{
					if (Extension.IsEqual(prev, doubles[i], 0.005))
					{
						return Resources.OverlapingConnectorsErrMsg;
					}
					prev = doubles[i];
				}
			}
			return null;
		}

		/// <summary>
		/// FirstOrDefault gives the first negative value, or 0.0 when there is none, so the test is
		/// true only when a negative exists; for example {0.05, -0.02} yields -0.02 and returns the
		/// message.
		/// </summary>
		private static string ValidateConnectorNegativePositions(List<double> doubles)
		{
			if (doubles.FirstOrDefault(v => v < 0) < 0)
			{
				return Resources.NegativeConnectorPositionErrMsg;
			}
			return null;
		}

		/// <summary>
		/// Checks the top, left, bottom and right grids in that order and returns the first error
		/// found, or null when all four pass.
		/// </summary>
		private static string ValidateConnectorPositionsToProfile(LibItemData data)
		{
			string res = null;
			res = ValidateConnectorPositions(LibCmdTools.EvaluateListOfDoubles(data.ReadString((int)myID.HorizontalGridLinesTop), AnchorGridScale));
			if (res != null)
			{
				return res;
			}
			res = ValidateConnectorPositions(LibCmdTools.EvaluateListOfDoubles(data.ReadString((int)myID.VerticalGridLinesLeft), AnchorGridScale));
			if (res != null)
			{
				return res;
			}
			res = ValidateConnectorPositions(LibCmdTools.EvaluateListOfDoubles(data.ReadString((int)myID.HorizontalGridLinesBottom), AnchorGridScale));
			if (res != null)
			{
				return res;
			}
			res = ValidateConnectorPositions(LibCmdTools.EvaluateListOfDoubles(data.ReadString((int)myID.VerticalGridLinesRight), AnchorGridScale));
			if (res != null)
			{
				return res;
			}
			return null;
		}

		/// <summary>
		/// The symmetric grids hold one half of a mirrored layout, so only negative values are
		/// rejected here.
		/// </summary>
		private static string ValidateConnectorPositionsToRectangleSymetrical(LibItemData data)
		{
			string res = null;
			res = ValidateConnectorNegativePositions(LibCmdTools.EvaluateListOfDoubles(data.ReadString((int)myID.HorizontalGridLinesSym), AnchorGridScale));
			if (res != null)
			{
				return res;
			}
			res = ValidateConnectorNegativePositions(LibCmdTools.EvaluateListOfDoubles(data.ReadString((int)myID.VerticalGridLinesSym), AnchorGridScale));
			if (res != null)
			{
				return res;
			}
			return null;
		}

		/// <summary>
		/// Convert Anchors to Fasteners for BasePlateWithEquivalentStrut
		/// </summary>
		public static void ConvertToFasteners(LibItemData fromData, LibItemData toData,
			PlateSizeMethodTypes positionType, Fastener fastenerType = Fastener.Bolt)
		{
			// Nothing is written when the target item has no catcher fasteners key.
			if(!toData.ContainsId((int) BasePlateWithEquivalentStrut.myID.CatcherFasteners))
				return;
			// Switches the target to customised fasteners and copies the bolt assembly and the
			// editor object without change.
			toData.WriteBool((int) BasePlateWithEquivalentStrut.myID.CatcherFastenersCustomise, true);
			toData.WriteObject((int) BasePlateWithEquivalentStrut.myID.CatcherFastenersCustomiseName,
				fromData.ReadObject<BoltAssemblyOpCmdProp>((int) myID.ConnectorName));

			toData.WriteObject((int)BasePlateWithEquivalentStrut.myID.CatcherFastenersCustomiseEditor, fromData.ReadObject<AnchoringEditorData2>((int)myID.ConnectorEditor));

			// Both grid methods are XY coordinates for every position type.
			toData.WriteEnum<ConnectorGridType>((int) BasePlateWithEquivalentStrut.myID.CatcherFastenersCustomiseTop_X_Method, ConnectorGridType.XY_coordinates);
			toData.WriteEnum<ConnectorGridType>((int) BasePlateWithEquivalentStrut.myID.CatcherFastenersCustomiseRight_Y_Method, ConnectorGridType.XY_coordinates);

			// The position type decides which stored grid strings are read and how the target
			// interprets them; each list is scaled back with AnchorGridScale before it is grouped.
			switch (positionType)
			{
				// Sizing from the profile uses no symmetry and positions relative to the plate.
				// The top grid goes to Top_X and the left grid to Right_Y. The right and bottom
				// grids go to Bottom_X and Bottom_Y only when the target has a Bottom_X key.
				case PlateSizeMethodTypes.FromProfile:
                    toData.WriteEnum((int) BasePlateWithEquivalentStrut.myID.CatcherFastenersCustomizeCoordinateSystemMethod, CoordinateSystemMethod.Cartesian);
                    toData.WriteEnum((int) BasePlateWithEquivalentStrut.myID.CatcherFastenersCustomiseTop_X_Symetry, Symmetry.None);
					toData.WriteEnum((int) BasePlateWithEquivalentStrut.myID.CatcherFastenersCustomiseRight_Y_Symetry, Symmetry.None);
					toData.WriteEnum((int) BasePlateWithEquivalentStrut.myID.CatcherFastenersCustomiseTop_X_positionRelatedTo, PositionRelatedTo.Plate);
					toData.WriteEnum((int) BasePlateWithEquivalentStrut.myID.CatcherFastenersCustomiseRight_Y_PositionRelatedTo, PositionRelatedTo.Plate);

					var lDist = LibCmdTools.EvaluateListOfDoubles(fromData.ReadString((int)myID.HorizontalGridLinesTop), AnchorGridScale);
					toData.WriteObject((int)BasePlateWithEquivalentStrut.myID.CatcherFastenersCustomiseTop_X, CreateNumberGroups(lDist));
					if (toData.ContainsId((int)BasePlateWithEquivalentStrut.myID.CatcherFastenersCustomiseBottom_X))
					{
						lDist = LibCmdTools.EvaluateListOfDoubles(fromData.ReadString((int)myID.VerticalGridLinesRight), AnchorGridScale);
						toData.WriteObject((int)BasePlateWithEquivalentStrut.myID.CatcherFastenersCustomiseBottom_X, CreateNumberGroups(lDist));
						lDist = LibCmdTools.EvaluateListOfDoubles(fromData.ReadString((int)myID.HorizontalGridLinesBottom), AnchorGridScale);
						toData.WriteObject((int)BasePlateWithEquivalentStrut.myID.CatcherFastenersCustomiseBottom_Y, CreateNumberGroups(lDist));
					}
					lDist = LibCmdTools.EvaluateListOfDoubles(fromData.ReadString((int)myID.VerticalGridLinesLeft), AnchorGridScale);
					toData.WriteObject((int)BasePlateWithEquivalentStrut.myID.CatcherFastenersCustomiseRight_Y, CreateNumberGroups(lDist));
					break;
				// Flange and web sizing mark both axes symmetrical and copy only the top and left
				// grids.
				case PlateSizeMethodTypes.FromProfileFlange:
				case PlateSizeMethodTypes.FromProfileWeb:
                    toData.WriteEnum((int) BasePlateWithEquivalentStrut.myID.CatcherFastenersCustomizeCoordinateSystemMethod, CoordinateSystemMethod.Cartesian);
                    toData.WriteEnum((int)BasePlateWithEquivalentStrut.myID.CatcherFastenersCustomiseTop_X_Symetry, Symmetry.Symmetrical);
					toData.WriteEnum((int)BasePlateWithEquivalentStrut.myID.CatcherFastenersCustomiseRight_Y_Symetry, Symmetry.Symmetrical);
					toData.WriteEnum((int)BasePlateWithEquivalentStrut.myID.CatcherFastenersCustomiseTop_X_positionRelatedTo, PositionRelatedTo.Plate);
					toData.WriteEnum((int)BasePlateWithEquivalentStrut.myID.CatcherFastenersCustomiseRight_Y_PositionRelatedTo, PositionRelatedTo.Plate);

					var lDist1 = LibCmdTools.EvaluateListOfDoubles(fromData.ReadString((int)myID.HorizontalGridLinesTop), AnchorGridScale);
					toData.WriteObject((int)BasePlateWithEquivalentStrut.myID.CatcherFastenersCustomiseTop_X, CreateNumberGroups(lDist1));
					var lDist2 = LibCmdTools.EvaluateListOfDoubles(fromData.ReadString((int)myID.VerticalGridLinesLeft), AnchorGridScale);
					toData.WriteObject((int)BasePlateWithEquivalentStrut.myID.CatcherFastenersCustomiseRight_Y, CreateNumberGroups(lDist2));
					break;
				// Defined points use positions relative to the first point and read the full
				// horizontal and vertical grid strings, including negative values.
				case PlateSizeMethodTypes.FromDefinedPoints:
                    toData.WriteEnum((int) BasePlateWithEquivalentStrut.myID.CatcherFastenersCustomizeCoordinateSystemMethod, CoordinateSystemMethod.Cartesian);
					toData.WriteEnum((int)BasePlateWithEquivalentStrut.myID.CatcherFastenersCustomiseTop_X_Symetry, Symmetry.None);
					toData.WriteEnum((int)BasePlateWithEquivalentStrut.myID.CatcherFastenersCustomiseRight_Y_Symetry, Symmetry.None);
					toData.WriteEnum((int)BasePlateWithEquivalentStrut.myID.CatcherFastenersCustomiseTop_X_positionRelatedTo, PositionRelatedTo.FirstPoint);
					toData.WriteEnum((int)BasePlateWithEquivalentStrut.myID.CatcherFastenersCustomiseRight_Y_PositionRelatedTo, PositionRelatedTo.FirstPoint);

					var lDist3 = LibCmdTools.EvaluateListOfDoubles(fromData.ReadString((int)myID.HorizontalGridLines), AnchorGridScale);
					toData.WriteObject((int)BasePlateWithEquivalentStrut.myID.CatcherFastenersCustomiseTop_X, CreateNumberGroups(lDist3));
					var lDist4 = LibCmdTools.EvaluateListOfDoubles(fromData.ReadString((int)myID.VerticalGridLines), AnchorGridScale);
					toData.WriteObject((int)BasePlateWithEquivalentStrut.myID.CatcherFastenersCustomiseRight_Y, CreateNumberGroups(lDist4));
					break;
				// Mirroring reads the Sym strings, which hold only the non-negative half, and
				// marks both axes symmetrical.
				case PlateSizeMethodTypes.FromDefinedPointsMirroring:
                    toData.WriteEnum((int) BasePlateWithEquivalentStrut.myID.CatcherFastenersCustomizeCoordinateSystemMethod, CoordinateSystemMethod.Cartesian);
					toData.WriteEnum((int)BasePlateWithEquivalentStrut.myID.CatcherFastenersCustomiseTop_X_Symetry, Symmetry.Symmetrical);
					toData.WriteEnum((int)BasePlateWithEquivalentStrut.myID.CatcherFastenersCustomiseRight_Y_Symetry, Symmetry.Symmetrical);
					toData.WriteEnum((int)BasePlateWithEquivalentStrut.myID.CatcherFastenersCustomiseTop_X_positionRelatedTo, PositionRelatedTo.FirstPoint);
					toData.WriteEnum((int)BasePlateWithEquivalentStrut.myID.CatcherFastenersCustomiseRight_Y_PositionRelatedTo, PositionRelatedTo.FirstPoint);

					var lDist5 = LibCmdTools.EvaluateListOfDoubles(fromData.ReadString((int)myID.HorizontalGridLinesSym), AnchorGridScale);
					toData.WriteObject((int)BasePlateWithEquivalentStrut.myID.CatcherFastenersCustomiseTop_X, CreateNumberGroups(lDist5));
					var lDist6 = LibCmdTools.EvaluateListOfDoubles(fromData.ReadString((int)myID.VerticalGridLinesSym), AnchorGridScale);
					toData.WriteObject((int)BasePlateWithEquivalentStrut.myID.CatcherFastenersCustomiseRight_Y, CreateNumberGroups(lDist6));
					break;
				// The circular layout switches to polar coordinates with a radius and a count. The
				// radius list is scaled, but the anchor count is read as integers with no scaling.
				case PlateSizeMethodTypes.FromDefinedPointsCircular:
                    toData.WriteEnum((int)BasePlateWithEquivalentStrut.myID.CatcherFastenersCustomizeCoordinateSystemMethod, CoordinateSystemMethod.Polar);
                    toData.WriteEnum((int)BasePlateWithEquivalentStrut.myID.CatcherFastenersCustomiseDefinedPoint, PolarInputType.RadiusAndCount);
					toData.WriteEnum((int)BasePlateWithEquivalentStrut.myID.CatcherFastenersCustomiseRadius_PositionRelatedTo, PositionRelatedTo.FirstPoint);

					var lDist7 = LibCmdTools.EvaluateListOfDoubles(fromData.ReadString((int)myID.CircularLayerRadius), AnchorGridScale);
					toData.WriteObject((int)BasePlateWithEquivalentStrut.myID.CatcherFastenersCustomiseRadius, CreateNumberGroups(lDist7));
					var ints = LibCmdTools.EvaluateListOfIntegers(fromData.ReadString((int)myID.NumberOfAnchors));
					toData.WriteObject((int)BasePlateWithEquivalentStrut.myID.CatcherFastenersCustomiseCount, new CI.Common.Integers(ints));
					break;
				default:
					// An unhandled position type throws here, before any of the optional values
					// below are copied.
					throw new NotFiniteNumberException();
			}

			// The shear plane thread flag is copied only when the source defines it.
			if(fromData.ContainsId((int)myID.ShearPlaneThread))
			{
                toData.WriteBool((int)BasePlateWithEquivalentStrut.myID.CatcherFastenersCustomizeShearPlaneThread, fromData.ReadBool((int) myID.ShearPlaneThread));
			}
			// The branch follows the fastenerType argument, not the instance field, because the
			// method is static.
			if(fastenerType == Fastener.Bolt)
			{
				if(fromData.ContainsId((int) myID.ApplyInteractionBolt))
				{
					toData.WriteEnum((int) BasePlateWithEquivalentStrut.myID.CatcherFastenersCustomizeApplyInteractionBolt,
						fromData.ReadEnum<BoltShearType>(((int) myID.ApplyInteractionBolt)));
				}
			}
			else if (fastenerType == Fastener.Anchor)
			{
				// Anchor length is read without a ContainsId check, unlike the anchor type and
				// size that follow.
				toData.WriteDouble((int)BasePlateWithEquivalentStrut.myID.CatcherFastenersCustomizeAnchorLength, fromData.ReadDouble((int)myID.AnchorLength));
				if (fromData.ContainsId((int)myID.AnchorTypeData))
				{
					toData.WriteEnum((int)BasePlateWithEquivalentStrut.myID.CatcherFastenersCustomizeAnchorType, fromData.ReadEnum<AnchorType>((int)myID.AnchorTypeData));
				}
				if (fromData.ContainsId((int)myID.AnchorTypeDataSize))
				{
					toData.WriteDouble((int)BasePlateWithEquivalentStrut.myID.CatcherFastenersCustomizeAnchorTypeDataSize, fromData.ReadDouble((int)myID.AnchorTypeDataSize));
				}
			}
        }

		/// <summary>
		/// Puts each value into its own group holding one ValueCount, so {0.03, 0.06} gives two
		/// groups and an empty list gives an empty NumberGroups.
		/// </summary>
		private static NumberGroups CreateNumberGroups(IList<double> d)
		{
			NumberGroups numberGroup = new NumberGroups();
			d.ForEach(v => numberGroup.Add(new List<ValueCount>(1) { ValueCount.Create(v) }));
			return numberGroup;
		}
		#endregion Private Members


		#endregion ILibCmdSubItem<AnchoringData> Members

		#endregion Methods
	}
}
