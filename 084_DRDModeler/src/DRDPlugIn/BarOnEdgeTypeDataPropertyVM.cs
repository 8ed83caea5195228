/*
 * Wraps an on-edge bar position record for the property grid and exposes its TypeEdgePosition as a
 * bindable property. Writing a new value updates the wrapped record, saves it, raises
 * PropertyChanged and then invokes the change callback. Writing an equal value does nothing. The
 * grid gets a BarOnEdgeTypeControl editor, bound to the grid item, from CreateEditor.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using SyneLin.Controls.PropertyGrid;
using SyneLin.Controls.PropertyGrid.Editors;
using SyneLin.DRDesign;
using SyneLin.WsLib;
using SyneLin.WsLib.CmdP_DataChange;
namespace DRDModeler.DRDPlugIn
{
	public sealed class BarOnEdgeTypeDataPropertyVM : WsLibPropertyItem, IPropertyGridEditorService
	{
		private readonly IDRDEditorWr myContext;

		public BarOnEdgeTypeDataPropertyVM(DefineRec def, DataRec data, string category, IDictionary<int, SyneLin.Common.IUnitData> units, IDRDEditorWr context, Action<DataRec> onChanged)
			: base(def, data, category, null, onChanged)
		{
			myContext = context;
		}

		public override object ParseUnknownParam(DataRec data, SyneLin.Common.IUnitData unit)
		{
			DataWrapper<BarOnEdgeTypeDataCmdProp> item = data;
			return item.Data;
		}

		public override bool UpdateUnknownParam(object value, DataRec data, SyneLin.Common.IUnitData unit, Action<DataRec> onChangedData)
		{
			// Reports success without changing the record; edits to this property go through the
			// Type setter instead.
			return true;
		}

		public override Type PropertyTypeUnknownParam(DefineRec def)
		{
			return null;
		}

		public TypeEdgePosition Type
		{
			get
			{
				DataWrapper<BarOnEdgeTypeDataCmdProp> item = base.myData;
				return item.Data.Type;
			}
			set
			{
				DataWrapper<BarOnEdgeTypeDataCmdProp> dataWrapper = base.myData;
				if (dataWrapper.Data.Type != value)
				{
					dataWrapper.Data.Type = value;
					// Saving comes before the notification, so listeners and the callback observe
					// the stored value.
					dataWrapper.Save();
					RaisePropertyChanged("Type");
					if (base.myOnChangedData != null)
					{
						base.myOnChangedData(base.myData);
					}
				}
			}
		}

		ValueEditorBase IPropertyGridEditorService.CreateEditor(IPropertyGridItem pgItem, PropertyGridLabel label)
		{
			Control control = new BarOnEdgeTypeControl();
			control.DataContext = pgItem;
			return new CustomPGEditor(label, pgItem, control, 22.0, 22.0);
		}
	}
}
