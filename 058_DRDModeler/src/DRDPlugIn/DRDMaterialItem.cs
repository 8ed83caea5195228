using System;
using SyneLin.Common;
using SyneLin.DRDesign.Data;
using SyneLin.WsLib;
using SyneLin.WsLib.PlugIn;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// Base of the DRD material items: a library item that converts the data of one material
	/// diagram command (<typeparamref name="T"/>) to the material's stored property data and back.
	/// The items give the command, the definition of their properties, their validation and both
	/// conversions; the property data's additional data holds the id of the DRD material record.
	/// </summary>
	public abstract class DRDMaterialItem<T> : WsLibItem where T : DRDesignCmdData, new()
	{
		private LibItemDefine myDefine;

		protected IDRDEditorContextProvider myContextProvider;

		protected DRDMaterialItem(IDRDEditorContextProvider contextProvider, IUnitsProvider units)
			: base(units)
		{
			myContextProvider = contextProvider;
		}

		public abstract Guid GetCommandGuid();

		internal abstract void CreateMyDefine(LibItemDefine def);

		internal abstract bool MyValidate(bool initialize, LibItemData data, ValidateResult ret);

		public abstract void FromDRD(LibItemData libData, T materialData, IDRDEditorContext context);

		public abstract void ToDRD(T materialData, LibItemData libData, IDRDEditorContext context);

		/// <summary>
		/// Brings the material's stored data from the format of <paramref name="globalVersion"/> up
		/// to <paramref name="updateToVersion"/> (a negative one: the latest). An item whose data kept
		/// its form has nothing to update.
		/// </summary>
		public virtual void VersionUpdate(LibItemData libData, int globalVersion, int updateToVersion)
		{
		}

		/// <summary>The definition is built once and kept.</summary>
		public override LibItemDefine CreateDefine()
		{
			if (myDefine == null)
			{
				myDefine = LibItemDefine.Empty;
				CreateMyDefine(myDefine);
			}

			return myDefine;
		}

		public override ValidateResult Validate(bool initial, LibItemData data)
		{
			var ret = new ValidateResult();
			ret.Result = MyValidate(initial, data, ret);
			return ret;
		}

		public LibItemData GetDefaultLibData()
		{
			return CreateDefine().InitData.Clone();
		}

		/// <summary>The property data of the command's data, starting from the defaults.</summary>
		public LibItemData FromDRD(IDRDesignCmdData externData, IDRDEditorContext context = null)
		{
			LibItemData libData = GetDefaultLibData();
			FromDRD(libData, (T)externData, context ?? myContextProvider?.ActualContext);
			return libData;
		}

		/// <summary>The command's data read from the material's property data.</summary>
		public DRDesignCmdData ToDRD(LibItemData libData, IDRDEditorContext context = null)
		{
			var data = new T();
			CreateDefine().Synchronize(libData);
			ToDRD(data, libData, context ?? myContextProvider?.ActualContext);
			return data;
		}
	}
}
