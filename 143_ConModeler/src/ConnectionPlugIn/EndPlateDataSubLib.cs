/*
 * Describes an end plate as library fields layered over the basic plate fields of a
 * PlateDataSubLib, and moves those values between library data and an EndPlateDataBase.
 * AddMyDefine registers the inner plate's fields first and then the end plate fields. MyValidate,
 * FromCM and ToCM likewise call the inner object before handling their own fields. MyValidate
 * decides which offset, radius and welded-plate fields are flagged unvisible from the plate size
 * method and connection type. ToCM copies the top and left offsets into bottom and right when the
 * method carries a WidthAndHeight bit.
 */
using CI.Common;
using SyneLin.Common;
using SyneLin.Connections.Data;
using SyneLin.Connections.Data.PlateEditor;
using SyneLin.WsLib;
using System.Collections.Generic;
using ConModeler.Properties;

namespace ConModeler.ConnectionPlugIn
{
	public class EndPlateDataSubLib : ILibCmdSubItem<EndPlateDataBase>
	{
		/// <summary>
		/// Field ids 250–261 for this class; the inner PlateDataSubLib registers 150–152 into the
		/// same definition, so the two ranges must not overlap.
		/// </summary>
		public enum myID : int {
			IsSymmetrical = 250,
			TopSide = 251,
			BottomSide = 252,
			LeftSide = 253,
			RightSide = 254,
			PlateSizeMethod = 255,
			ConnectionType = 256,
			OuterRadius = 257,
			InnerRadius = 258,
			HorizontalShift = 259,
			HeightOfWeldedEp = 260,
			WidthOfWeldedEp = 261
		}

		/// <summary>
		/// Owns the material, thickness and plate editor fields; each public method here except
		/// AddExternalRefs calls it before touching the end plate fields.
		/// </summary>
		private PlateDataSubLib basicPlateData;
		/// <summary>
		/// Girt selects a different list of plate size options in AddMyDefine; any other value uses
		/// the default list.
		/// </summary>
		private UniqueType uniqueType;

		/// <summary>
		/// Read by MyValidate: when false, a circular plate also has its inner radius flagged
		/// unvisible. Starts as true.
		/// </summary>
		private bool enableInnerRadiusForCircularPlate = true;

		public bool EnableInnerRadiusForCircularPlate
		{
			get { return enableInnerRadiusForCircularPlate; }
			set { enableInnerRadiusForCircularPlate = value; }
		}

		/// <summary>
		/// The thickness goes to the inner plate fields and is snapped by rounding there; this
		/// constructor passes 0 unless told otherwise, not the 0.01 that PlateDataSubLib would use
		/// by itself.
		/// </summary>
		public EndPlateDataSubLib(double defaultThickness = 0, UniqueType uniqueType = UniqueType.None)
		{
			this.basicPlateData = new PlateDataSubLib(defaultThickness);
			this.uniqueType = uniqueType;
		}

        /// <summary>
        /// Reports no references and does not call the inner plate's AddExternalRefs.
        /// </summary>
        public bool AddExternalRefs(LibItemData libData, IConnectionEditorContext context, IList<ExternalRefData> result)
        {
            return true;
        }

		/// <summary>
		/// Interface entry that registers the same fields as the public overload, with an empty
		/// tooltip for the connection type.
		/// </summary>
		void ILibCmdSubItem<EndPlateDataBase>.AddMyDefine(LibItemDefine def, IConnectionEditorContext context, IUnitsProvider unitsProvider)
		{
			AddMyDefine(def, string.Empty, context, unitsProvider);
		}

		/// <summary>
		/// Applies the flag to the inner plate's material and thickness, then hands this class's
		/// myID enum to LibCmdTools.SetVisibilityForAll.
		/// </summary>
		void ILibCmdSubItem<EndPlateDataBase>.SetVisibility(bool? unvisibility, LibItemData data, Dictionary<int, bool?> unVisibility)
		{
			basicPlateData.SetVisibility(unvisibility, data, unVisibility);
			LibCmdTools.SetVisibilityForAll<myID>(unvisibility, unVisibility, 0);
		}

		/// <summary>
		/// connectionTypeTT is only the tooltip of the connection type field. Defaults are a
		/// bolt-and-weld connection, symmetry on, a welded plate height of 0.15 and width of 0.1,
		/// and all offsets 0. The outer radius is 0.3 snapped by GetClosestDefaultSize to the
		/// context's rounding.
		/// </summary>
		public void AddMyDefine(LibItemDefine def, string connectionTypeTT, IConnectionEditorContext context, IUnitsProvider unitsProvider)
		{
			var rounding = context.Rounding;
			basicPlateData.AddMyDefine(def, PartType.EndPlates, context, unitsProvider);
			def.AddEnum<ConnectionType>((int)myID.ConnectionType, Resources.ConnectionType, connectionTypeTT, ConnectionType.BoltAndWeld, LibCmdDefines.DefConnectionTypeBoltWeld);
			def.AddBool((int)myID.IsSymmetrical, Resources.IsSymmetricalCaption, string.Empty, true);
			if (uniqueType == UniqueType.Girt) {
				def.AddEnum((int)myID.PlateSizeMethod, Resources.PlateSizeInputMethod, Resources.PlateSizeInputMethodTT, PlateSizeMethodTypes.ByLengthAndWidth, LibCmdDefines.PlateSizeTopOfSteelDefDefine);
			}
			else {
				def.AddEnum((int)myID.PlateSizeMethod, Resources.PlateSizeInputMethod, Resources.PlateSizeInputMethodTT, PlateSizeMethodTypes.ByLengthAndWidth, LibCmdDefines.PlateSizeDefDefine);
			}
			def.AddDouble((int)myID.TopSide, Resources.Cmd_BasePlate_OffsetTop, Resources.Cmd_BasePlate_OffsetTopTT, 0, TypeUnit.Length);
			def.AddDouble((int)myID.HorizontalShift, Resources.Cmd_EndpPlateUs_HorizontalShift, Resources.Cmd_EndpPlateUs_HorizontalShift_TT, 0, TypeUnit.Length);
			def.AddDouble((int)myID.HeightOfWeldedEp, Resources.Cmd_EndpPlateUs_HeightOfWeldedEp, Resources.Cmd_EndpPlateUs_HeightOfWeldedEp_TT, 0.15, TypeUnit.Length);
			def.AddDouble((int)myID.WidthOfWeldedEp, Resources.Cmd_EndpPlateUs_WidthOfWeldedEp, Resources.Cmd_EndpPlateUs_WidthOfWeldedEp_TT, 0.1, TypeUnit.Length);
			def.AddDouble((int)myID.LeftSide, Resources.Cmd_BasePlate_OffsetLeft, Resources.Cmd_BasePlate_OffsetLeftTT, 0.0, TypeUnit.Length);
			def.AddDouble((int)myID.BottomSide, Resources.Cmd_BasePlate_OffsetBottom, Resources.Cmd_BasePlate_OffsetBottomTT, 0.0, TypeUnit.Length);
			def.AddDouble((int)myID.RightSide, Resources.Cmd_BasePlate_OffsetRight, Resources.Cmd_BasePlate_OffsetRightTT, 0.0, TypeUnit.Length);
			def.AddDouble((int)myID.OuterRadius, Resources.Cmd_PlateOuterRadius, Resources.Cmd_PlateOuterRadius, DefaultSizeHelper.GetClosestDefaultSize(0.3, rounding), TypeUnit.Length);
			def.AddDouble((int)myID.InnerRadius, Resources.Cmd_PlateInnerRadius, Resources.Cmd_PlateInnerRadius, 0.0, TypeUnit.Length);

		}

		/// <summary>
		/// Returns the inner plate's error text unchanged when it has one; otherwise it runs the
		/// visibility rules and returns an empty string. The steps run in order and WriteVisibility
		/// overwrites, so a later rule wins. For a Girt method, HorizontalShift is first flagged
		/// true and then false, which leaves it visible.
		/// </summary>
		public string MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret, ref bool bChangeData)
		{
			string strRet = basicPlateData.MyValidate(initialize, data, context, ret, ref bChangeData);
			if (!string.IsNullOrEmpty(strRet))
			{
				return strRet;
			}

			var plateSizeMethod = data.ReadEnum<PlateSizeMethodTypes>((int)myID.PlateSizeMethod);
			// IsSymmetrical is always flagged unvisible. Dictionary.Add throws if the key is
			// already present, so no earlier step may write key 250; the inner plate only adds
			// 152.
			ret.UnVisibility.Add((int)myID.IsSymmetrical, true);

			var connectionType = data.ReadEnum<ConnectionType>((int)myID.ConnectionType);
			// Offsets
			WriteVisibility(ret.UnVisibility, (int)myID.HorizontalShift, true);
			// Together with HorizontalShift just before, the welded plate height and width start
			// flagged; the Girt branch below clears some of these.
			WriteVisibility(ret.UnVisibility, (int)myID.HeightOfWeldedEp, true);
			WriteVisibility(ret.UnVisibility, (int)myID.WidthOfWeldedEp, true);

			if (plateSizeMethod == PlateSizeMethodTypes.Girt)
			{
				WriteVisibility(ret.UnVisibility, (int)myID.HorizontalShift, false);
				WriteVisibility(ret.UnVisibility, (int)myID.BottomSide, true);
				WriteVisibility(ret.UnVisibility, (int)myID.RightSide, true);
				WriteVisibility(ret.UnVisibility, (int)myID.LeftSide, true);

				// Only a welded girt plate shows its height and width; other connection types keep
				// them flagged.
				if (connectionType == ConnectionType.Weld)
				{
					WriteVisibility(ret.UnVisibility, (int)myID.HeightOfWeldedEp, false);
					WriteVisibility(ret.UnVisibility, (int)myID.WidthOfWeldedEp, false);
				}

			}

			// HasFlag tests bits, so this check and the circular one below can both apply to the
			// same method value.
			if (plateSizeMethod.HasFlag(PlateSizeMethodTypes.WidthAndHeight))
			{
				WriteVisibility(ret.UnVisibility, (int)myID.BottomSide, true);
				WriteVisibility(ret.UnVisibility, (int)myID.RightSide, true);

			}

			// A circular plate has no side offsets; only its outer radius remains, plus its inner
			// radius when that is enabled.
			if (plateSizeMethod.HasFlag(PlateSizeMethodTypes.Circular))
			{
                if (!EnableInnerRadiusForCircularPlate)
                {
					WriteVisibility(ret.UnVisibility, (int)myID.InnerRadius, true);
				}
				
				WriteVisibility(ret.UnVisibility, (int)myID.BottomSide, true);
				WriteVisibility(ret.UnVisibility, (int)myID.RightSide, true);
				WriteVisibility(ret.UnVisibility, (int)myID.TopSide, true);
				WriteVisibility(ret.UnVisibility, (int)myID.LeftSide, true);
			}
			else
			{
				// The radii apply only to circular methods.
				WriteVisibility(ret.UnVisibility, (int)myID.OuterRadius, true);
				WriteVisibility(ret.UnVisibility, (int)myID.InnerRadius, true);
			}



			return string.Empty;
		}

		/// <summary>
		/// Adds or overwrites the flag, unlike Dictionary.Add, so repeated writes for one key are
		/// allowed and the last one stands.
		/// </summary>
		private void WriteVisibility(Dictionary<int, bool?> unVisibility, int key, bool? value)
		{
			if (unVisibility.ContainsKey(key))
			{
				unVisibility[key] = value;
			}
			else
			{
				unVisibility.Add(key, value);
			}
		}

		/// <summary>
		/// IsSymmetrical is not written here, because ToCM derives symmetry from the plate size
		/// method. All four offsets are stored as given, even when ToCM will ignore bottom and
		/// right.
		/// </summary>
		public void FromCM(LibItemData libData, EndPlateDataBase cmdData, IConnectionEditorContext context)
		{
			basicPlateData.FromCM(libData, cmdData, context);
			libData.WriteEnum((int)myID.PlateSizeMethod, cmdData.PlateSizeMethod);
			libData.WriteEnum((int)myID.ConnectionType, cmdData.ConnectionType);

			libData.WriteDouble((int)myID.TopSide, cmdData.OffsetTop);
			libData.WriteDouble((int)myID.BottomSide, cmdData.OffsetBottom);
			libData.WriteDouble((int)myID.LeftSide, cmdData.OffsetLeft);
			libData.WriteDouble((int)myID.RightSide, cmdData.OffsetRight);
			libData.WriteDouble((int)myID.OuterRadius, cmdData.OuterRadius);
			libData.WriteDouble((int)myID.InnerRadius, cmdData.InnerRadius);
			libData.WriteDouble((int)myID.HorizontalShift, cmdData.HorizontalShift);
			libData.WriteDouble((int)myID.HeightOfWeldedEp, cmdData.HeightOfWeldedEp);
			libData.WriteDouble((int)myID.WidthOfWeldedEp, cmdData.WidthOfWeldedEp);
		}

		public void ToCM(EndPlateDataBase cmdData, LibItemData libData, IConnectionEditorContext context)
		{
			basicPlateData.ToCM(cmdData, libData, context);
			cmdData.ConnectionType = libData.ReadEnum<ConnectionType>((int)myID.ConnectionType);

			var plateSizeMethod = libData.ReadEnum<PlateSizeMethodTypes>((int)myID.PlateSizeMethod);
			cmdData.PlateSizeMethod = plateSizeMethod;

			// Symmetry comes from any WidthAndHeight bit in the method, not from the IsSymmetrical
			// field.
			bool isSymmetrical = (plateSizeMethod & PlateSizeMethodTypes.WidthAndHeight) != 0;

			cmdData.OffsetTop = libData.ReadDouble((int)myID.TopSide);
			cmdData.OffsetLeft = libData.ReadDouble((int)myID.LeftSide);

			// Example: with a WidthAndHeight method, top 0.02 and left 0.03 give bottom 0.02 and
			// right 0.03, whatever BottomSide and RightSide hold.
			if (isSymmetrical)
			{
				cmdData.OffsetBottom = cmdData.OffsetTop;
				cmdData.OffsetRight = cmdData.OffsetLeft;
			}
			else
			{
				cmdData.OffsetBottom = libData.ReadDouble((int)myID.BottomSide);
				cmdData.OffsetRight = libData.ReadDouble((int)myID.RightSide);
			}

			cmdData.InnerRadius = libData.ReadDouble((int)myID.InnerRadius);
			cmdData.OuterRadius = libData.ReadDouble((int)myID.OuterRadius);

			cmdData.HorizontalShift = libData.ReadDouble((int)myID.HorizontalShift);
			cmdData.HeightOfWeldedEp = libData.ReadDouble((int)myID.HeightOfWeldedEp);
			cmdData.WidthOfWeldedEp = libData.ReadDouble((int)myID.WidthOfWeldedEp);
		}
	}
}
