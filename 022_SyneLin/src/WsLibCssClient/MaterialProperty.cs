using System;
using SyneLin.Common;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;

namespace SyneLin.WsLibCssClient
{
	/// <summary>
	/// The grid row of a library item's MPRL material (a <see cref="MaterialMprlData"/> parameter) where no
	/// list of the project's materials is given: it shows the material's name; another material is taken
	/// only while the item exchanges its material.
	/// </summary>
	public class MaterialProperty : WsLibPropertyItem
	{
		public MaterialProperty(DefineRec def, DataRec data, string category, Action<DataRec> onChanged)
			: base(def, data, category, null, onChanged)
		{
		}

		/// <summary>Whether the row takes another material.</summary>
		public bool IsExchangeMaterial { get; set; }

		/// <summary>
		/// A parameter that names no material takes the actual material of its kind (from
		/// <paramref name="getActualMaterial"/>); true when the data changed so.
		/// </summary>
		public bool InitActualMaterial(Func<MaterialType, MaterialMprlData> getActualMaterial)
		{
			var wrapper = new DataWrapper<MaterialMprlData>(myData);
			if (getActualMaterial == null || wrapper.Value.Name != null)
				return false;
			MaterialMprlData actual = getActualMaterial(wrapper.Value.MaterialType);
			if (actual == null)
				return false;
			wrapper.Value = actual;
			wrapper.UpdateData();
			return true;
		}

		public override object ParseUnknownParam(DataRec data, IUnitData unit)
		{
			return new DataWrapper<MaterialMprlData>(data).Value.Name;
		}

		public override bool UpdateUnknownParam(object value, DataRec data, IUnitData unit, Action<DataRec> onChangedData)
		{
			var material = value as MaterialMprlData;
			if (!IsExchangeMaterial || material == null)
				return false;
			new DataWrapper<MaterialMprlData>(data) { Value = material }.UpdateData();
			return true;
		}

		public override Type PropertyTypeUnknownParam(DefineRec def)
		{
			return typeof(string);
		}
	}
}
