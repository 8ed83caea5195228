using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SyneLin.Connections.Data;
using SyneLin.Connections.Data.PlateEditor;
using SyneLin.WsLib;
using SyneLin.Common;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Parameters;
using CI.Common;
using ConModeler.Properties;
using CI.ApplicationSettings.PreDesign;
using AnchorType = SyneLin.Connections.Data.AnchorType;
using BoltShearType = SyneLin.Connections.Data.BoltShearType;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// The bolt or anchor layout of rows and positions (AnchoringData's Rows and Cols): each grid is a
	/// text of millimetre values, groups split by ';'. Data older than version 14 holds this layout;
	/// <see cref="ConvertToFasteners"/> moves it into the number groups of <see cref="ConnectorsSubLibCmd3"/>.
	/// </summary>
	public class ConnectorsSubLibCmd2
	{
		public enum myID
		{
			ConnectorsGroup = 300,
			ConnectorName = 301,
			ReferencePointPosition = 302,
			Rows = 303,
			Columns = 304,
			GridType = 305,
			ConnectorEditor = 306,
			ShearPlaneThread = 307,
			ApplyInteractionBolt = 308,
			AnchorLength = 309,
			AnchorTypeData = 310,
			AnchorTypeDataSize = 311,
			ExtendedPlate = 312,
			BoltPositionInPlateNoAlign = 313,
		}

		private const string listConverter = "ConModeler ConModeler.ConnectionPlugIn.View.ListOfDoubleStringConverter1000";

		private Fastener type;

		private IUnitsProvider myUnitsProvider;

		public ConnectorsSubLibCmd2(IUnitsProvider units)
		{
			myUnitsProvider = units;
		}

		/// <summary>
		/// Defines the layout. Rows and columns default to the given millimetre texts; where none is
		/// given, to 0 and 50 mm, rounded to the preferred sizes when setMetric is true. No fastener
		/// kind (null) is taken as bolts.
		/// </summary>
		public void AddMyDefine(LibItemDefine def, Fastener? type, PreferredRounding rounding, string rowsDefault = null, string columnsDefault = null, bool setMetric = true)
		{
			this.type = type ?? Fastener.Bolt;
			var cult = CultureInfo.InvariantCulture;
			double positionDefault = setMetric ? DefaultSizeHelper.GetClosestDefaultSize(0.05, rounding) : 0.05;
			rowsDefault = rowsDefault ?? "0";
			columnsDefault = columnsDefault ?? (positionDefault * 1000).ToString("F1", cult);

			bool anchor = this.type == Fastener.Anchor || this.type == Fastener.Anchors || this.type == Fastener.Anchoring;
			def.AddGroupe((int)myID.ConnectorsGroup, type == null ? Resources.FastenersGroup : anchor ? Resources.AnchorsCaption : Resources.Bolts, string.Empty);
			def.AddObject<BoltAssemblyOpCmdProp>((int)myID.ConnectorName, Resources.TypeCaption,
				type == null ? Resources.Cmd_BoltAnchorTypeTT : anchor ? Resources.Cmd_AnchorTypeTT : Resources.Cmd_BoltTypeTT, new BoltAssemblyOpCmdProp(), true, TypeUnit.NoUnit);
			def.AddEnum<PositionCode>((int)myID.ReferencePointPosition, Resources.ReferencePointPosition, Resources.ReferencePointPositionTT, PositionCode.Default);
			def.AddString((int)myID.Rows, Resources.Rows, Resources.RowsTT, rowsDefault, TypeUnit.Length, listConverter, "NoFormat");
			def.AddString((int)myID.Columns, Resources.Positions, Resources.PositionsOfBoltsTT, columnsDefault, TypeUnit.Length, listConverter, "NoFormat");
			def.AddEnum<ConnectorGridType>((int)myID.GridType, Resources.ConnectorGrid, Resources.ConnectorGridTT, ConnectorGridType.Regular, LibCmdDefines.ConnectorsGridTypeDefine);
			def.AddBool((int)myID.ExtendedPlate, Resources.ConnectorGrid, string.Empty, false);
			def.AddEnum<PositionCode>((int)myID.BoltPositionInPlateNoAlign, Resources.ReferencePointPosition, string.Empty, PositionCode.Default);
			def.AddBool((int)myID.ShearPlaneThread, Resources.ShearPlaneThread, Resources.ShearPlaneThreadTT, true);
			def.AddEnum<BoltShearType>((int)myID.ApplyInteractionBolt, Resources.Cmd_Bolt_ShearForceTransfer,
				Resources.Cmd_Bolt_ShearForceTransferTT, BoltShearType.InteractionShearBearingSlipCapacity, LibCmdDefines.BoltShearTypes);
			def.AddDouble((int)myID.AnchorLength, Resources.AnchorLengthCaption, Resources.AnchorLengthTT, 0.1, TypeUnit.Length);
			def.AddEnum<AnchorType>((int)myID.AnchorTypeData, Resources.AnchorTypeData, Resources.AnchorTypeDataTT, AnchorType.Undefined, LibCmdDefines.AnchorTypes);
			def.AddDouble((int)myID.AnchorTypeDataSize, Resources.AnchorTypeDataSize, Resources.AnchorTypeDataSizeTT, 0.1, TypeUnit.Length);
			def.AddObject<AnchoringEditorData2>((int)myID.ConnectorEditor, Resources.PlateEditor, string.Empty,
				AnchoringEditorData2.Default, true, TypeUnit.NoUnit);
		}

		public void FromCM(LibItemData libData, AnchoringData cmdData, IConnectionEditorContext context)
		{
			// As in ConnectorsSubLibCmd, no name or a default one leaves the stored layout as it is.
			if (cmdData == null || string.IsNullOrEmpty(cmdData.AnchorName) || cmdData.AnchorName.StartsWith("Default"))
			{
				return;
			}

			var approp = libData.ReadObject<BoltAssemblyOpCmdProp>((int)myID.ConnectorName);
			approp.Id = cmdData.AnchorName[0] == '#' ? int.Parse(cmdData.AnchorName.Substring(1)) : context.DataWs.BoltAssembly.First().Key;
			libData.WriteObject((int)myID.ConnectorName, approp);
			libData.WriteEnum((int)myID.ReferencePointPosition, cmdData.ReferencePointPosition);
			libData.WriteString((int)myID.Rows, cmdData.Rows ?? string.Empty);
			libData.WriteString((int)myID.Columns, cmdData.Cols ?? string.Empty);
			libData.WriteEnum((int)myID.GridType, cmdData.GridType);
			libData.WriteBool((int)myID.ShearPlaneThread, cmdData.ShearPlaneThread);
			libData.WriteEnum((int)myID.ApplyInteractionBolt, cmdData.ApplyBoltShearType);
			libData.WriteDouble((int)myID.AnchorLength, cmdData.AnchorLength);
			libData.WriteEnum((int)myID.AnchorTypeData, cmdData.AnchorTypeData);
			libData.WriteDouble((int)myID.AnchorTypeDataSize, cmdData.AnchorTypeDataSize);
		}

		public void ToCM(AnchoringData cmdData, LibItemData libData, IConnectionEditorContext context)
		{
			if (cmdData == null)
			{
				return;
			}

			cmdData.AnchorName = "#" + libData.ReadObject<BoltAssemblyOpCmdProp>((int)myID.ConnectorName).Id.ToString();
			cmdData.ReferencePointPosition = libData.ReadEnum<PositionCode>((int)myID.ReferencePointPosition);
			cmdData.Rows = libData.ReadString((int)myID.Rows);
			cmdData.Cols = libData.ReadString((int)myID.Columns);
			cmdData.GridType = libData.ReadEnum<ConnectorGridType>((int)myID.GridType);
			cmdData.ShearPlaneThread = libData.ReadBool((int)myID.ShearPlaneThread);
			cmdData.ApplyBoltShearType = libData.ReadEnum<BoltShearType>((int)myID.ApplyInteractionBolt);
			cmdData.AnchorLength = libData.ReadDouble((int)myID.AnchorLength);
			cmdData.AnchorTypeData = libData.ReadEnum<AnchorType>((int)myID.AnchorTypeData);
			cmdData.AnchorTypeDataSize = libData.ReadDouble((int)myID.AnchorTypeDataSize);
		}

		/// <summary>
		/// The layout is the older form that the commands keep only to read old data: its fields
		/// stay hidden, and a row or position text that isn't a list of numbers is an error.
		/// </summary>
		public string MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret, PlateSizeMethodTypes positionType, ref bool bChangeData)
		{
			HideAll(ret.UnVisibility);
			if (ParseToNumberGroups(data.ReadString((int)myID.Rows), 1000) == null || ParseToNumberGroups(data.ReadString((int)myID.Columns), 1000) == null)
			{
				return Resources.CmdErr_InvalidProperties;
			}

			return string.Empty;
		}

		public void HideAll(Dictionary<int, bool?> unVisibility)
		{
			LibCmdTools.SetVisibilityForAll<myID>(true, unVisibility, 0);
		}

		/// <summary>
		/// Parses a layout text into number groups: groups split by ';', values by spaces or commas,
		/// a value "v*n" repeated n times (as the commands write their defaults); each value divided by scale (1000 turns millimetres into
		/// metres). An empty text gives an empty set; a text with a token that isn't a number, null.
		/// </summary>
		public static NumberGroups ParseToNumberGroups(string text, double scale)
		{
			var groups = new NumberGroups();
			if (string.IsNullOrWhiteSpace(text))
			{
				return groups;
			}

			foreach (string groupText in text.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
			{
				var group = new List<ValueCount>();
				foreach (string token in groupText.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries))
				{
					string[] parts = token.Split('*');
					int count = 1;
					if ((parts.Length == 2 && !int.TryParse(parts[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out count)) || parts.Length > 2
						|| !double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out double value))
					{
						return null;
					}

					group.Add(ValueCount.Create(value / scale, count));
				}

				if (group.Count > 0)
				{
					groups.Add(group);
				}
			}

			return groups;
		}

		/// <summary>
		/// Moves the layout of rows and positions into the fastener block of
		/// <see cref="ConnectorsSubLibCmd3"/> (unshifted), where the target holds that block: the
		/// assembly, editor, grids and shear and anchor settings, with the block switched on.
		/// Positions related to the connected member are measured from its edges, the others from the
		/// plate's origin. With the nut aligned to the lower plate, the rows are measured from the
		/// bottom.
		/// </summary>
		public static void ConvertToFasteners(LibItemData fromData, LibItemData toData, PlateSizeMethodTypes positionType, Fastener fastenerType, bool alignNutWithLowerPlate)
		{
			if (!toData.ContainsId((int)ConnectorsSubLibCmd3.myID.ConnectorName) || !fromData.ContainsId((int)myID.Rows))
			{
				return;
			}

			toData.WriteObject((int)ConnectorsSubLibCmd3.myID.ConnectorName, fromData.ReadObject<BoltAssemblyOpCmdProp>((int)myID.ConnectorName));
			toData.WriteObject((int)ConnectorsSubLibCmd3.myID.ConnectorEditor, fromData.ReadObject<AnchoringEditorData2>((int)myID.ConnectorEditor));
			toData.WriteObject((int)ConnectorsSubLibCmd3.myID.Rows, ParseToNumberGroups(fromData.ReadString((int)myID.Rows), 1000) ?? new NumberGroups());
			toData.WriteObject((int)ConnectorsSubLibCmd3.myID.Columns, ParseToNumberGroups(fromData.ReadString((int)myID.Columns), 1000) ?? new NumberGroups());
			var gridType = fromData.ReadEnum<ConnectorGridType>((int)myID.GridType);
			toData.WriteEnum((int)ConnectorsSubLibCmd3.myID.RowsGridType, gridType);
			toData.WriteEnum((int)ConnectorsSubLibCmd3.myID.ColsGridType, gridType);
			toData.WriteEnum((int)ConnectorsSubLibCmd3.myID.CoordSystem, CoordinateSystemMethod.Xforward_Yup);
			var position = positionType == PlateSizeMethodTypes.FromConnectedMember ? PositionRelatedTo.Edge : PositionRelatedTo.Origin;
			toData.WriteEnum((int)ConnectorsSubLibCmd3.myID.RowsPosition, alignNutWithLowerPlate ? PositionRelatedTo.Bottom : position);
			toData.WriteEnum((int)ConnectorsSubLibCmd3.myID.ColsPosition, position);
			toData.WriteBool((int)ConnectorsSubLibCmd3.myID.ShearPlaneThread, fromData.ReadBool((int)myID.ShearPlaneThread));
			toData.WriteEnum((int)ConnectorsSubLibCmd3.myID.BoltInteraction, fromData.ReadEnum<BoltShearType>((int)myID.ApplyInteractionBolt));
			if (fastenerType == Fastener.Anchor || fastenerType == Fastener.Anchors || fastenerType == Fastener.Anchoring)
			{
				toData.WriteDouble((int)ConnectorsSubLibCmd3.myID.AnchorLength, fromData.ReadDouble((int)myID.AnchorLength));
				toData.WriteEnum((int)ConnectorsSubLibCmd3.myID.AnchorTypeData, fromData.ReadEnum<AnchorType>((int)myID.AnchorTypeData));
				toData.WriteDouble((int)ConnectorsSubLibCmd3.myID.AnchorTypeSize, fromData.ReadDouble((int)myID.AnchorTypeDataSize));
			}

			toData.WriteBool((int)ConnectorsSubLibCmd3.myID.IsFromOpenModel, true);
		}
	}
}
