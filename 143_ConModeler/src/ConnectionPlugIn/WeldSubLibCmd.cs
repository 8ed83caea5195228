/*
 * Describes a weld as library fields and converts them to and from WeldData. The weld's type, size
 * and material live in one WeldDataCmdProp object. The separate type and size fields remain for
 * older data, which VersionUpdate folds into that object, and they are always flagged unvisible.
 * MyValidate and SetVisibility decide which geometry, offset and intermittent fields show.
 * AddMyDefine sets the HideGroupHeader state that SetVisibility reads, so it must run first.
 * Materials are written as "#" plus a workspace id or as a plain name, and ParseMaterial turns
 * that text back into material data.
 */
using CI.Common;
using CI.SteelSetup;
using SyneLin.Common;
using SyneLin.Connections.Data;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using ConModeler.ConnectionPlugIn.DataContract;
using ConModeler.ConnectionPlugIn.LibCommand;
using ConModeler.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ConModeler.ConnectionPlugIn
{
	public class WeldSubLibCmd : ILibCmdSubItem<WeldData>
	{
		/// <summary>
		/// type and size hold the older separate weld type and size; the current values sit in the
		/// WeldData object.
		/// </summary>
		public enum myID : int
		{
			grMain = 100,
			type = 101,
			material = 102,
			size = 103,
			Version = 104,
			WeldData = 105,
			GeometryType = 106,
			BeginOffset = 107,
			EndOffset = 108,
			IntermittentLength = 109,
			IntermittentGap = 110,

			// Names that files of another version give these fields (GeneralPlateLibCmd): the weld's data.
			WeldingData = WeldData,
			EdgeWeldData = WeldData,
		}

		/// <summary>
		/// The fields under the names that GeneralWeldLibCmd gives them; the axis offset group and the
		/// transition factors are fields that this block does not define.
		/// </summary>
		public enum WeldID : int
		{
			WeldData = myID.WeldData,
			BeginOffset = myID.BeginOffset,
			EndOffset = myID.EndOffset,
			WeldAxisOffsetGroup = 111,
			TransFactorLeft = 112,
			TransFactorRight = 113,
		}

		/// <summary>
		/// Uses a fillet weld, the standard caption and tooltip, and a visible group header;
		/// unitsProvider is not used.
		/// </summary>
		public void AddMyDefine(LibItemDefine def, IConnectionEditorContext context, IUnitsProvider unitsProvider = null)
		{
			AddMyDefine(def, WeldDataCmdProp.WeldTypeCode.Fillet, Resources.WeldCaption, Resources.WeldTT, false, context);
		}

		public void AddMyDefine(LibItemDefine def, WeldDataCmdProp.WeldTypeCode defaultWeldType, string weldCaption, string weldToolTip, bool hideGroupHeader, IConnectionEditorContext context)
		{
			// Without a workspace, the settings are dropped and AVG rounding is used, so the weld
			// object gets no default material. With a workspace, stored settings are replaced by
			// the design code's defaults when they are missing or were saved for another code, and
			// the context's rounding applies.
			var settings = SettingsStorage.ReadData<WizardSettings>();
			CI.ApplicationSettings.PreDesign.PreferredRounding rounding = CI.ApplicationSettings.PreDesign.PreferredRounding.AVG;

			if (context.DataWs == null)
			{
				settings = null;
			}
			else
			{
				var designCode = context.DataWs.HeaderData.DesignCode;

				// Check if settings are in sync with current designCode
				if (settings == null || designCode != settings.DesignCode)
				{
					settings = ConModeler.ConnectionPlugIn.DataContract.WizardSettings.Default(designCode);
				}

				rounding = context.Rounding;
			}
			
			// Kept for SetVisibility, which adds the group header entry only when this is false.
			HideGroupHeader = hideGroupHeader;
			def.AddInt((int)myID.Version, string.Empty, string.Empty, 0);
			if (!HideGroupHeader)
			{
				def.AddGroupe((int)myID.grMain, Resources.WeldsGroup, string.Empty);
			}

			var units = new UnitsProvider();
			def.AddEnum((int)myID.type, Resources.WeldTypeCaption, Resources.WeldTypeTT, (WeldTypeCode)defaultWeldType, LibCmdDefines.DefWeldTypeList);
			// The default size of 0.006, like the intermittent length of 0.030 below, is snapped
			// to the nearest default size for the rounding.
			def.AddDouble((int)myID.size, Resources.WeldSizeCaption, Resources.WeldSizeTT, CI.Common.DefaultSizeHelper.GetClosestDefaultSize(0.006, rounding), TypeUnit.WeldDimension);
			// The object's Size starts at 0, apart from the snapped default in the size field.
			def.AddObject((int)myID.WeldData, weldCaption, weldToolTip, new WeldDataCmdProp { WeldType = defaultWeldType, Size = 0, Material = settings?.DefaultWeldingMaterial.IdMprl }, true);
			def.AddEnum((int)myID.GeometryType, Resources.WeldGeomType, string.Empty, WeldGeometryType.Continuous, LibCmdDefines.DefWeldGeometryType);
			def.AddDouble((int)myID.BeginOffset, Resources.WeldBeginOffset, Resources.WeldBeginOffsetTT, 0.0, TypeUnit.Offset);
			def.AddDouble((int)myID.EndOffset, Resources.WeldEndOffset, Resources.WeldEndOffsetTT, 0.0, TypeUnit.Offset);
			def.AddDouble((int)myID.IntermittentLength, Resources.WeldIntermittentLength, Resources.WeldIntermittentLengthTT, CI.Common.DefaultSizeHelper.GetClosestDefaultSize(0.030, rounding), TypeUnit.WeldGapLength);
			def.AddDouble((int)myID.IntermittentGap, Resources.WeldIntermittentGap, Resources.WeldIntermittentGapTT, 0.0, TypeUnit.WeldGapLength);
		}

		public string MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret, ref bool bChangeData)
		{
			return MyValidate(initialize, data, context, ret, ref bChangeData, false);
		}

		/// <summary>
		/// When enableIntermittentWeld is false, all geometry options are hidden; the shorter
		/// overload passes false. Returns null, which callers that test IsNullOrEmpty treat as no
		/// error.
		/// </summary>
		public string MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret, ref bool bChangeData, bool enableIntermittentWeld)
		{
			// Entries already present are left as they are, unlike the indexer writes below, which
			// overwrite.
			if (!ret.UnVisibility.ContainsKey((int)myID.Version))
			{
				ret.UnVisibility.Add((int)myID.Version, true);
			}

			if (!ret.UnVisibility.ContainsKey((int)myID.type))
			{
				ret.UnVisibility.Add((int)myID.type, true);
			}

			if (!ret.UnVisibility.ContainsKey((int)myID.size))
			{
				ret.UnVisibility.Add((int)myID.size, true);
			}

			var wct = data.ReadObject<WeldDataCmdProp>((int)myID.WeldData);

			var weldType = wct.WeldType;

			// Neither a missing weld nor a caller that disallows intermittent welds gets geometry
			// options.
			if (!enableIntermittentWeld || weldType == WeldDataCmdProp.WeldTypeCode.NoWeld)
			{
				ret.UnVisibility[(int)myID.GeometryType] = true;
				ret.UnVisibility[(int)myID.BeginOffset] = true;
				ret.UnVisibility[(int)myID.EndOffset] = true;
				ret.UnVisibility[(int)myID.IntermittentLength] = true;
				ret.UnVisibility[(int)myID.IntermittentGap] = true;
				ret.UnVisibility[(int)myID.GeometryType] = enableIntermittentWeld ? weldType == WeldDataCmdProp.WeldTypeCode.NoWeld : true;
			}
			else
			{
				var geometryType = data.ReadEnum<WeldGeometryType>((int)myID.GeometryType);
				// Continuous shows only the geometry type, and Partial also shows the begin and
				// end offsets. Intermittent or any other geometry writes nothing here, so the
				// offset and intermittent fields keep whatever flags they already had.
				if (geometryType == WeldGeometryType.Continuous)
				{
					ret.UnVisibility[(int)myID.BeginOffset] = true;
					ret.UnVisibility[(int)myID.EndOffset] = true;
					ret.UnVisibility[(int)myID.IntermittentLength] = true;
					ret.UnVisibility[(int)myID.IntermittentGap] = true;
				}
				else if (geometryType == WeldGeometryType.Partial)
				{
					ret.UnVisibility[(int)myID.IntermittentLength] = true;
					ret.UnVisibility[(int)myID.IntermittentGap] = true;
				}
			}

			return null;
		}

		/// <summary>
		/// In data older than global version 3, type and size were separate fields. They are copied
		/// into the WeldData object, which is created if missing, and the item version is set to 1.
		/// NoNe becomes Fillet. Newer data is left unchanged.
		/// </summary>
		public void VersionUpdate(LibItemData libData, int globalVersion)
		{
			bool bWriteVer = false;

			if (globalVersion < 3)
			{
				WeldDataCmdProp wct = libData.ReadObject<WeldDataCmdProp>((int)myID.WeldData);
				if (wct == null)
				{
					wct = new WeldDataCmdProp();
				}
				wct.WeldType = libData.ReadEnum<WeldDataCmdProp.WeldTypeCode>((int)myID.type);
				if (wct.WeldType == WeldDataCmdProp.WeldTypeCode.NoNe)
				{
					// Setting default value from previous version
					wct.WeldType = WeldDataCmdProp.WeldTypeCode.Fillet;
				}
				wct.Size = libData.ReadDouble((int)myID.size);
				libData.WriteObject((int)myID.WeldData, wct);
				libData.WriteInt((int)myID.Version, 1);
				bWriteVer = true;
			}

			if (bWriteVer)
			{
				libData.WriteInt((int)myID.Version, 1);
			}
		}

		private bool HideGroupHeader { get; set; }

		/// <summary>
		/// Version, type and size are flagged only when absent, and the group header only when it
		/// is shown. The weld object uses Add, which throws if its key is already present. The
		/// geometry, offset and intermittent fields are always flagged true, whatever the given
		/// flag.
		/// </summary>
		public void SetVisibility(bool? unvisibility, LibItemData data, Dictionary<int, bool?> unVisibility)
		{
			if (!unVisibility.ContainsKey((int)myID.Version))
			{
				unVisibility.Add((int)myID.Version, true);
			}

			if (!unVisibility.ContainsKey((int)myID.type))
			{
				unVisibility.Add((int)myID.type, true);
			}

			if (!unVisibility.ContainsKey((int)myID.size))
			{
				unVisibility.Add((int)myID.size, true);
			}

			if (!HideGroupHeader && !unVisibility.ContainsKey((int)myID.grMain))
			{
				unVisibility.Add((int)myID.grMain, unvisibility);
			}

			unVisibility.Add((int)myID.WeldData, unvisibility);
			unVisibility[(int)myID.GeometryType] = true;
			unVisibility[(int)myID.BeginOffset] = true;
			unVisibility[(int)myID.EndOffset] = true;
			unVisibility[(int)myID.IntermittentLength] = true;
			unVisibility[(int)myID.IntermittentGap] = true;
		}


		public void FromCM(LibItemData libData, WeldData cmdData, IConnectionEditorContext context)
		{
			// The separate type and size fields are written too, alongside the WeldData object.
			libData.WriteEnum((int)myID.type, cmdData.WeldType);
			libData.WriteDouble((int)myID.size, cmdData.Size);

			MaterialMprlData material = null;
			if (!string.IsNullOrEmpty(cmdData.WeldMaterialName))
			{
				// An empty name leaves a null material, which ToCM later turns into the design
				// code default.
				material = ParseMaterial(cmdData.WeldMaterialName, context.DataWs);
			}

			var wct = new WeldDataCmdProp { WeldType = (WeldDataCmdProp.WeldTypeCode)cmdData.WeldType, Size = cmdData.Size, Material = material };
			libData.WriteObject((int)myID.WeldData, wct);

			// The SkewedGeometry bit sets the geometry to Partial; without it, the stored geometry
			// type is left as it was.
			if ((cmdData.WeldType & (WeldTypeCode)WeldDataCmdProp.WeldTypeCode.SkewedGeometry) != 0)
			{
				libData.WriteEnum((int)myID.GeometryType, WeldGeometryType.Partial);
			}

			libData.WriteDouble((int)myID.BeginOffset, cmdData.BeginOffset);
			libData.WriteDouble((int)myID.EndOffset, cmdData.EndOffset);
			libData.WriteDouble((int)myID.IntermittentLength, cmdData.IntermittentLength);
			libData.WriteDouble((int)myID.IntermittentGap, cmdData.IntermittentGap);
		}

		public void ToCM(WeldData cmdData, LibItemData libData, IConnectionEditorContext context)
		{
			var wct = libData.ReadObject<WeldDataCmdProp>((int)myID.WeldData);

			cmdData.WeldType = (WeldTypeCode)wct.WeldType;
			cmdData.Size = wct.Size;
			// A null material gives the design code default, an id of 1 or more gives "#" plus the
			// id, and an id below 1 gives the stored material name.
			string weldMat = wct.Material == null ? CodeDependentData.GetDefaultWeldMaterial(context.DataWs.HeaderData.DesignCode) : "#" + wct.Material.Id;
			if (wct.Material != null && wct.Material.Id < 1)
			{
				weldMat = wct.Material.MprlName;
			}

			cmdData.WeldMaterialName = weldMat;

			// Any geometry other than Continuous sets the SkewedGeometry bit on the weld type,
			// which FromCM turns back into Partial.
			var geometryType = libData.ReadEnum<WeldGeometryType>((int)myID.GeometryType);

			if (geometryType != WeldGeometryType.Continuous)
				cmdData.WeldType |= (WeldTypeCode)WeldDataCmdProp.WeldTypeCode.SkewedGeometry;

			cmdData.BeginOffset = libData.ReadDouble((int)myID.BeginOffset);
			cmdData.EndOffset = libData.ReadDouble((int)myID.EndOffset);
			// The intermittent length is kept only for Intermittent geometry and is otherwise 0;
			// the gap is always read.
			cmdData.IntermittentLength = geometryType == WeldGeometryType.Intermittent ? libData.ReadDouble((int)myID.IntermittentLength) : 0;
			cmdData.IntermittentGap = libData.ReadDouble((int)myID.IntermittentGap);
		}

		/// <summary>
		/// Adds no references and returns false.
		/// </summary>
		public bool AddExternalRefs(LibItemData libData, IConnectionEditorContext context, IList<ExternalRefData> result)
		{
			return false;
		}

		public WeldDataCmdProp.WeldTypeCode GetWeldType(LibItemData libData)
		{
			var wct = libData.ReadObject<WeldDataCmdProp>((int)myID.WeldData);
			return wct.WeldType;
		}

		/// <summary>
		/// Read-modify-write, so the object's size and material stay as they were.
		/// </summary>
		public void SetWeldType(LibItemData libData, WeldDataCmdProp.WeldTypeCode weldType)
		{
			var wct = libData.ReadObject<WeldDataCmdProp>((int)myID.WeldData);
			wct.WeldType = weldType;
			libData.WriteObject((int)myID.WeldData, wct);
		}

		/// <summary>
		/// Text starting with # is an id looked up in the workspace materials: "#5" gives that
		/// material's data, or null if no id 5 exists, and "#x" makes int.Parse throw. Other text
		/// is compared with each material's ReadName; an unknown name gives new data holding just
		/// that name. Null or whitespace gives null.
		/// </summary>
		public static MaterialMprlData ParseMaterial(string material, ConnectionDataContract context)
		{
			if (string.IsNullOrWhiteSpace(material))
			{
				return null;
			}

			MaterialMprlData ret = null;
			if (material[0] == '#')
			{
				int id = 0;
				id = int.Parse(material.Substring(1));
				MaterialData matData = null;

				if (context.Materials.TryGetValue(id, out matData))
				{
					ret = matData.IdMprl;
				}
			}
			else
			{
				var matData = context.Materials.Values.FirstOrDefault(x => x.ReadName() == material);
				if (matData != null)
				{
					ret = matData.IdMprl;
				}
				else
				{
					ret = new MaterialMprlData { Name = material };
				}
			}

			return ret;
		}
	}
}
