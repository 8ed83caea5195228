/*
 * A property grid item edits the stirrup cut type stored in a library data record. CutType reads
 * the value by wrapping the record. When the value changes, CutType writes it back, raises a
 * notice and calls the change callback. Through the editor service, the grid shows the item with a
 * custom control in a 22 by 22 editor.
 */
using System;
using System.Collections.Generic;
using SyneLin.Common;
using SyneLin.Controls.PropertyGrid;
using SyneLin.DRDesign;
using SyneLin.WsLib;
using System.Windows.Controls;
using SyneLin.ImportUI;

namespace DRDModeler.DRDPlugIn
{
	public class StirrupCutTypeDataPropertyVM : WsLibPropertyItem, IPropertyGridEditorService
	{
		private IDRDEditorWr myContext;

		public StirrupCutTypeDataPropertyVM(DefineRec def, DataRec data, string category, IDictionary<int, IUnitData> units, IDRDEditorWr context, Action<DataRec> onChanged)
			: base(def, data, category, null, onChanged)
		{
			myContext = context;
		}

		public override object ParseUnknownParam(DataRec data, IUnitData unit)
		{
			// The record is decoded into its cut-type value on every call, and nothing is cached.
			return new DataWrapper<StirrupCutTypeDataCmdProp>(data).Value;
		}

		public override bool UpdateUnknownParam(object value, DataRec data, IUnitData unit, Action<DataRec> onChangedData)
		{
			// This reports success without writing anything, because changes are written by the
			// CutType setter.
			return true;
		}

		public override Type PropertyTypeUnknownParam(DefineRec def)
		{
			return null;
		}

		public StirrupCutType CutType
		{
			get
			{
				return new DataWrapper<StirrupCutTypeDataCmdProp>(myData).Value.CutType;
			}
			set
			{
				DataWrapper<StirrupCutTypeDataCmdProp> val = new DataWrapper<StirrupCutTypeDataCmdProp>(myData);
				// An equal value writes nothing and raises neither a notice nor the callback.
				if (val.Value.CutType != value)
				{
					val.Value.CutType = value;
					val.WriteData();
					OnPropertyChanged("CutType");
					if (myOnChangedData != null)
					{
						myOnChangedData(myData);
					}
				}
			}
		}

		ValueEditorBase IPropertyGridEditorService.CreateEditor(IPropertyGridItem pgItem, PropertyGridLabel label)
		{
			StirrupCutTypeControl val = new StirrupCutTypeControl();
			// The control takes the grid item as its data context.
			val.DataContext = pgItem;
			return new WpfValueEditor(label, pgItem, val, 22.0, 22.0);
		}
	}
}
