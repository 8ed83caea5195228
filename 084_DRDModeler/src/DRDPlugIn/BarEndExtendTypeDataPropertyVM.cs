/*
 * Presents a bar-end extension record in the property grid as a view model with a typed Type and a
 * unit-converted Distance. Each setter writes to the wrapped record only when the new value
 * differs. It then saves the record, raises PropertyChanged and invokes the change callback, in
 * that order. The grid gets its editor from CreateEditor, which hosts a BarEndExtendTypeControl
 * bound to the grid item.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Data;
using SyneLin.Controls.PropertyGrid;
using SyneLin.Controls.PropertyGrid.Editors;
using SyneLin.DRDesign;
using SyneLin.WsLib;
using SyneLin.WsLib.CmdP_DataChange;
namespace DRDModeler.DRDPlugIn
{
	public sealed class BarEndExtendTypeDataPropertyVM : WsLibPropertyItem, IPropertyGridEditorService
	{
		private readonly IDRDEditorWr myContext;

		private IValueConverter converter;

		public BarEndExtendTypeDataPropertyVM(DefineRec def, DataRec data, string category, IDictionary<int, SyneLin.Common.IUnitData> units, IDRDEditorWr context, Action<DataRec> onChanged)
			: base(def, data, category, null, onChanged)
		{
			myContext = context;
			// Distance and ConverterUnit both go through this converter, so replacing it changes
			// the displayed text and the parsing together.
			converter = new CI.Common.UnitConverters.PLConverter();
		}

		public override object ParseUnknownParam(DataRec data, SyneLin.Common.IUnitData unit)
		{
			// The DataRec is implicitly converted to a typed wrapper, and the inner Data object
			// itself is returned as the parsed value.
			DataWrapper<BarEndExtendTypeDataCmdProp> item = data;
			return item.Data;
		}

		public override bool UpdateUnknownParam(object value, DataRec data, SyneLin.Common.IUnitData unit, Action<DataRec> onChangedData)
		{
			return true;
		}

		public override Type PropertyTypeUnknownParam(DefineRec def)
		{
			return null;
		}

		public BarEndExtendType Type
		{
			get
			{
				DataWrapper<BarEndExtendTypeDataCmdProp> item = base.myData;
				return item.Data.Type;
			}
			set
			{
				DataWrapper<BarEndExtendTypeDataCmdProp> dataWrapper = base.myData;
				if (dataWrapper.Data.Type != value)
				{
					dataWrapper.Data.Type = value;
					dataWrapper.Save();
					RaisePropertyChanged("Type");
					if (base.myOnChangedData != null)
					{
						base.myOnChangedData(base.myData);
					}
				}
			}
		}

		public string Distance
		{
			get
			{
				DataWrapper<BarEndExtendTypeDataCmdProp> item = base.myData;
				return (string)converter.Convert(item.Data.Distance, typeof(double), "BarEndExtendTypeDataCmdProp.DISTANCE", null);
			}
			set
			{
				DataWrapper<BarEndExtendTypeDataCmdProp> dataWrapper = base.myData;
				// The text is parsed back to a double before the comparison. Typing the same
				// number in another textual form therefore causes no save and no notification.
				double num = (double)converter.ConvertBack(value, typeof(double), "BarEndExtendTypeDataCmdProp.DISTANCE", null);
				if (dataWrapper.Data.Distance != num)
				{
					dataWrapper.Data.Distance = num;
					dataWrapper.Save();
					RaisePropertyChanged("Distance");
					if (base.myOnChangedData != null)
					{
						base.myOnChangedData(base.myData);
					}
				}
			}
		}

		public string ConverterUnit
		{
			get
			{
				return (string)converter.Convert(1.0, typeof(string), "ConverterUnit", null);
			}
		}

		ValueEditorBase IPropertyGridEditorService.CreateEditor(IPropertyGridItem pgItem, PropertyGridLabel label)
		{
			Control control = new BarEndExtendTypeControl();
			// The control's bindings resolve against the grid item passed in. The two 22.0 values
			// are handed to CustomPGEditor unchanged.
			control.DataContext = pgItem;
			return new CustomPGEditor(label, pgItem, control, 22.0, 22.0);
		}
	}
}
