using System;
using System.Collections.Generic;
using SyneLin.Common;
using SyneLin.Connections.Data;
using SyneLin.WsLib;
using ConModeler.ConnectionPlugIn.LibCommand;
using ConModeler.Properties;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Sub-library for the two welds of a plate command: the first weld (a member's or web's weld,
	/// id 105, as the commands read it back) and the second weld (the plate's, id 106). Each is a
	/// <see cref="WeldDataCmdProp"/>; type and size below keep the first weld of items saved before
	/// global version 3, as in <see cref="WeldSubLibCmd"/>.
	/// </summary>
	public class WeldSubLibCmd2
	{
		public enum myID : int
		{
			grMain = 100,
			type = 101,
			size = 103,
			Version = 104,
			WeldData = 105,
			WeldData2 = 106
		}

		private bool HideGroupHeader { get; set; }

		public void AddMyDefine(LibItemDefine def, WeldTypeCode defaultWeldType, string weldCaption, WeldTypeCode defaultWeldType2, string weldCaption2,
			string weldToolTip, string weldToolTip2, bool hideGroupHeader, IConnectionEditorContext context)
		{
			HideGroupHeader = hideGroupHeader;
			def.AddInt((int)myID.Version, string.Empty, string.Empty, 0);
			if (!HideGroupHeader)
			{
				def.AddGroupe((int)myID.grMain, Resources.WeldsGroup, string.Empty);
			}

			def.AddEnum((int)myID.type, Resources.WeldTypeCaption, Resources.WeldTypeTT, defaultWeldType, LibCmdDefines.DefWeldTypeList);
			def.AddDouble((int)myID.size, Resources.WeldSizeCaption, Resources.WeldSizeTT, 0.0, TypeUnit.WeldDimension);
			def.AddObject((int)myID.WeldData, weldCaption, weldToolTip, new WeldDataCmdProp { WeldType = ToCmdType(defaultWeldType), Size = 0 }, true);
			def.AddObject((int)myID.WeldData2, weldCaption2, weldToolTip2, new WeldDataCmdProp { WeldType = ToCmdType(defaultWeldType2), Size = 0 }, true);
		}

		public string MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret, ref bool bChangeData)
		{
			HideStored(ret.UnVisibility);
			return null;
		}

		/// <summary>
		/// Hides (true) or shows (false) the second weld, the plate's.
		/// </summary>
		public void SetPlateUnvisibility(bool unvisibility, LibItemData data, Dictionary<int, bool?> unVisibility)
		{
			unVisibility[(int)myID.WeldData2] = unvisibility;
		}

		public void SetVisibility(bool? unvisibility, LibItemData data, Dictionary<int, bool?> unVisibility)
		{
			HideStored(unVisibility);
			if (!HideGroupHeader)
			{
				unVisibility[(int)myID.grMain] = unvisibility;
			}

			unVisibility[(int)myID.WeldData] = unvisibility;
			unVisibility[(int)myID.WeldData2] = unvisibility;
		}

		public void VersionUpdate(LibItemData libData, int globalVersion)
		{
			// Items below global version 3 keep the first weld's type and size in their own fields.
			if (globalVersion < 3)
			{
				WeldDataCmdProp wct = libData.ReadObject<WeldDataCmdProp>((int)myID.WeldData) ?? new WeldDataCmdProp();
				wct.WeldType = ToCmdType(libData.ReadEnum<WeldTypeCode>((int)myID.type));
				wct.Size = libData.ReadDouble((int)myID.size);
				libData.WriteObject((int)myID.WeldData, wct);
				libData.WriteInt((int)myID.Version, 1);
			}
		}

		public void FromCM(LibItemData libData, WeldData cmdData, WeldData cmdData2, IConnectionEditorContext context)
		{
			FromCM(libData, (int)myID.WeldData, cmdData, context);
			FromCM(libData, (int)myID.WeldData2, cmdData2, context);
		}

		public void ToCM(WeldData cmdData, WeldData cmdData2, LibItemData libData, IConnectionEditorContext context)
		{
			ToCM(cmdData, (int)myID.WeldData, libData, context);
			ToCM(cmdData2, (int)myID.WeldData2, libData, context);
		}

		private static void FromCM(LibItemData libData, int id, WeldData cmdData, IConnectionEditorContext context)
		{
			if (cmdData == null)
			{
				return;
			}

			var material = string.IsNullOrEmpty(cmdData.WeldMaterialName) ? null : WeldSubLibCmd.ParseMaterial(cmdData.WeldMaterialName, context.DataWs);
			libData.WriteObject(id, new WeldDataCmdProp { WeldType = ToCmdType(cmdData.WeldType), Size = cmdData.Size, Material = material });
		}

		private static void ToCM(WeldData cmdData, int id, LibItemData libData, IConnectionEditorContext context)
		{
			var wct = libData.ReadObject<WeldDataCmdProp>(id);
			if (cmdData == null || wct == null)
			{
				return;
			}

			cmdData.WeldType = ByName(wct.WeldType, WeldTypeCode.None);
			cmdData.Size = wct.Size;
			// No material falls back to the design code's default; one with id below 1 is named.
			cmdData.WeldMaterialName = wct.Material == null ? CodeDependentData.GetDefaultWeldMaterial(context.DataWs.HeaderData.DesignCode)
				: wct.Material.Id < 1 ? wct.Material.MprlName : "#" + wct.Material.Id;
		}

		private static WeldDataCmdProp.WeldTypeCode ToCmdType(WeldTypeCode weldType)
		{
			return ByName(weldType, WeldDataCmdProp.WeldTypeCode.NotSpecified);
		}

		/// <summary>
		/// The weld kinds go between the two enums by name (their numbers differ past Plug); a kind
		/// that the other enum does not name gives the fallback.
		/// </summary>
		private static TTo ByName<TTo>(Enum weldType, TTo fallback) where TTo : struct
		{
			string name = weldType.ToString();
			return char.IsLetter(name[0]) && Enum.TryParse(name, out TTo result) ? result : fallback;
		}

		private static void HideStored(Dictionary<int, bool?> unVisibility)
		{
			unVisibility[(int)myID.Version] = true;
			unVisibility[(int)myID.type] = true;
			unVisibility[(int)myID.size] = true;
		}
	}
}
