using System.Collections.Generic;
using SyneLin.Common;
using SyneLin.DRDesign.Data;
using SyneLin.WsLib;
using SyneLin.WsLib.PlugIn;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// Base of the DRD library commands: a library item that converts one DR-Design command's data
	/// (<typeparamref name="T"/>) to its stored property data and back. The commands give the
	/// definition of their properties, their validation and both conversions; the command's
	/// operation id travels in the property data's additional data.
	/// </summary>
	public abstract class LibDataItem<T> : WsLibItem where T : DRDesignCmdData, new()
	{
		private LibItemDefine myDefine;

		protected IDRDEditorContextProvider myContextProvider;

		protected LibDataItem(IDRDEditorContextProvider contextProvider, IUnitsProvider units)
			: base(units)
		{
			myContextProvider = contextProvider;
		}

		internal abstract void CreateMyDefine(LibItemDefine def);

		internal abstract bool MyValidate(bool initialize, LibItemData data, IDRDEditorContext context, ValidateResult ret);

		public abstract void FromDRD(LibItemData libData, T data, IDRDEditorContext context);

		public abstract void ToDRD(T data, LibItemData libData, IDRDEditorContext context);

		public abstract string GetPropertyShortName(int propertyId);

		/// <summary>The references the data makes outside the command; by default it makes none.</summary>
		public virtual IList<ExternalRefData> GetExternalRefs(LibItemData libData, IDRDEditorContext context)
		{
			return new List<ExternalRefData>();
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
			ret.Result = MyValidate(initial, data, myContextProvider?.ActualContext, ret);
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
			SetOperationID(externData.OperationId, libData);
			FromDRD(libData, (T)externData, context ?? myContextProvider?.ActualContext);
			return libData;
		}

		/// <summary>The command's data read from its property data.</summary>
		public DRDesignCmdData ToDRD(LibItemData libData, IDRDEditorContext context = null)
		{
			var data = new T();
			CreateDefine().Synchronize(libData);
			ToDRD(data, libData, context ?? myContextProvider?.ActualContext);
			data.OperationId = GetOperationID(libData);
			return data;
		}

		/// <summary>Writes the command's data, with its operation id, into the given property data.</summary>
		public void UpdateLibItemData(LibItemData libItemData, IDRDesignCmdData commandData, IDRDEditorContext context = null)
		{
			SetOperationID(commandData.OperationId, libItemData);
			FromDRD(libItemData, (T)commandData, context ?? myContextProvider?.ActualContext);
		}

		/// <summary>The command's data of the default properties.</summary>
		public IDRDesignCmdData GetDefaultDRDesignData()
		{
			return ToDRD(GetDefaultLibData());
		}

		/// <summary>
		/// Brings property data saved by an older version up to date (a negative
		/// <paramref name="updateToVersion"/>: every step); a command with no such step keeps its data.
		/// </summary>
		public virtual void VersionUpdate(LibItemData libData, int globalVersion, int updateToVersion)
		{
		}

		/// <summary>The operation id kept in the property data's additional data (0 when it has none).</summary>
		public int GetOperationID(LibItemData libData)
		{
			if (libData.AddData == null)
			{
				return 0;
			}

			return DataSerializer<IntParam>.ReadBIN(libData.AddData).Value;
		}

		public void SetOperationID(int id, LibItemData libData)
		{
			libData.AddData = DataSerializer<IntParam>.WriteBIN(new IntParam(id));
		}
	}
}
