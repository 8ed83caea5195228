/*
 * Shows a record's selected item id as a combo-box property. ApplyFilter loads a filter, or a
 * default one when none is given, and passes its normalized predicate to SetList. The entries in
 * FormSite are then read as FilterSelectOpCmdProp.Rec. The record is wrapped as T to read and
 * write SelectedItem, while myActualItem holds the id currently shown and falls back to the first
 * FormSite entry.
 */
using SyneLin.OpenModel;
using SyneLin.WsLib;
using System;
using System.Linq;


namespace DRDModeler.DRDPlugIn
{
	public class SelectPropertyVM<T> : WsLibPropertyItem, SyneLin.Controls.PropertyGrid.IPropertyGridEditorService where T : class, ISelectOpCmdProp, new()
	{
        /// <summary>
        /// Filter record kept so that Refresh can rebuild the list with the same filter the
        /// constructor used.
        /// </summary>
        private DataRec myFilter;
        private int myActualItem;

		public SelectPropertyVM(DefineRec def, DataRec data, string category, DataRec filter, Action<DataRec> onChanged)
			: base(def, data, category, null, onChanged)
		{
            myFilter=filter;
            ApplyFilter(filter);
            int item=new DataWrapper<T>(data).Value.SelectedItem;
			// A stored id of zero means nothing is chosen yet. For example, with FormSite entries
			// of ids 5 and 8 the shown id becomes 5, and with no entries it stays 0.
			if(item==0)
			{
				if(FormSite.Any())
				{
					item=(FormSite.First() as FilterSelectOpCmdProp.Rec).ItemId;
				}
			}
			myActualItem=item;

            this.NotifyChanged(17679);
            this.NotifyChanged(17700); // update DisplayText from another props change
        }

        public int ActualItem
        {
            set
            {
                // Setting the id that is already shown returns without raising a change
                // notification.
                if(myActualItem==value)
                    return;
                myActualItem = value;
                this.NotifyChanged(17700);
            }
        }

		public override object ParseUnknownParam(DataRec data, SyneLin.Common.IUnitData unit)
		{
			// Returns the entry whose ItemId matches myActualItem, else the first entry, and null
			// when FormSite is empty.
			object val=FormSite.FirstOrDefault(o => (o as FilterSelectOpCmdProp.Rec).ItemId==myActualItem);
			if(val==null)
			{
				if(FormSite.Any())
				{
					val=FormSite.First();
				}
			}
			return val;
		}

		public override bool UpdateUnknownParam(object value, DataRec data, SyneLin.Common.IUnitData unit, Action<DataRec> onChangedData)
		{
			var wrec=new DataWrapper<T>(data);
			// Only a different id is written. Picking the current entry returns false and leaves
			// the record, the notifications and the callback untouched.
			if(wrec.Value.SelectedItem!=(value as FilterSelectOpCmdProp.Rec).ItemId)
			{
				wrec.Value.SelectedItem=(value as FilterSelectOpCmdProp.Rec).ItemId;
                this.ActualItem = wrec.Value.SelectedItem;
                wrec.UpdateData();
				this.NotifyChanged(17700); // update DisplayText from another props change
                if (onChangedData!=null)
                    onChangedData(data);
                return true;
			}
            return false;

        }

		public override Type PropertyTypeUnknownParam(DefineRec def)
		{
			return typeof(SyneLin.Controls.PropertyGrid.UserDefinedCombo);
		}

        public override void Refresh()
        {
            this.ApplyFilter(myFilter);
            DataWrapper<T> wrec=new DataWrapper<T>(myData);
			myActualItem=wrec.Value.SelectedItem;
            // Unlike the constructor, this falls back to the first entry whenever the stored id is
            // missing from the rebuilt list, not only when it is zero.
            if(FormSite.FirstOrDefault(o => (o as FilterSelectOpCmdProp.Rec).ItemId==myActualItem)==null)
            {
				if(FormSite.Any())
				{
					myActualItem=(FormSite.First() as FilterSelectOpCmdProp.Rec).ItemId;
				}
            }

            this.NotifyChanged(17679);
            NotifyContentChanged();
        }

        private void ApplyFilter(DataRec filter)
		{
			FilterSelectOpCmdProp gfilter=null;
			if(filter!=null)
			{
				// A filter record without an Id gets the default filter, as a null filter does
				// below. Otherwise the stored filter is loaded by its Id.
				if(filter.Id==null)
					gfilter=new FilterSelectOpCmdProp();
				else
					gfilter=ModelPackageHelper.GetData(filter.Id.Value);
			}
			else
			{
				gfilter=new FilterSelectOpCmdProp();
			}

            this.SetList(gfilter.Predicate.Normalize());
        }

		/// <summary>
		/// Creates the UserDefinedCombo editor, the same type that PropertyTypeUnknownParam
		/// reports.
		/// </summary>
		SyneLin.Controls.PropertyGrid.ValueEditorBase SyneLin.Controls.PropertyGrid.IPropertyGridEditorService.CreateEditor(SyneLin.Controls.PropertyGrid.IPropertyGridItem pgItem, SyneLin.Controls.PropertyGrid.PropertyGridLabel label)
		{
			return new SyneLin.Controls.PropertyGrid.UserDefinedCombo(label, pgItem);
		}
	}
}
