using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.Controls.PropertyGrid;
using SyneLin.WsLib;
using Unity;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Property-grid row that picks one entry (a beam, a plate, a work plane ...) from the list the
	/// command's validation gave as the property's filter (<see cref="FilterSelectOpCmdProp"/>).
	/// The choice is kept as the entry's id in <see cref="ISelectOpCmdProp.ActualId"/>.
	/// </summary>
	public class SelectPropertyVM<T> : WsLibPropertyItem, IPropertyGridEditorService where T : class, ISelectOpCmdProp, new()
	{
		private DataRec myFilter;

		public SelectPropertyVM(DefineRec def, DataRec data, IUnityContainer container, string category, DataRec filter, Action<DataRec> onChanged)
			: base(def, data, category, null, onChanged)
		{
			myFilter = filter;
			ApplyFilter();
		}

		/// <summary>The entries the row offers, in the filter's order.</summary>
		protected IList<FilterSelectOpCmdProp.Rec> Entries { get; private set; }

		public override object ParseUnknownParam(DataRec data, SyneLin.Common.IUnitData unit)
		{
			// A stored id that is not in the list shows the first entry; an empty list shows nothing.
			int actual = new DataWrapper<T>(data).Value.ActualId;
			return Entries.FirstOrDefault(r => r.Id == actual) ?? Entries.FirstOrDefault();
		}

		public override bool UpdateUnknownParam(object value, DataRec data, SyneLin.Common.IUnitData unit, Action<DataRec> onChangedData)
		{
			var rec = (FilterSelectOpCmdProp.Rec)value;
			var wr = new DataWrapper<T>(data);
			if (wr.Value.ActualId == rec.Id)
			{
				return false;
			}

			wr.Value.ActualId = rec.Id;
			wr.UpdateData();
			return true;
		}

		public override Type PropertyTypeUnknownParam(DefineRec def)
		{
			return typeof(UserDefinedCombo);
		}

		private void ApplyFilter()
		{
			var filter = myFilter == null ? FilterSelectOpCmdProp.Default : new DataWrapper<FilterSelectOpCmdProp>(myFilter).Value;
			Entries = filter.List ?? new List<FilterSelectOpCmdProp.Rec>();
			ArrayItems = Entries.Cast<object>().ToList();
			OnPropertyChanged(nameof(ArrayItems));
		}

		ValueEditorBase IPropertyGridEditorService.CreateEditor(IPropertyGridItem pgItem, PropertyGridLabel label)
		{
			return new UserDefinedCombo(label, pgItem);
		}
	}
}
