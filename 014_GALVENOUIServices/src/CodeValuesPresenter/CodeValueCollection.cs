using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace GALVENO.UI.Services.CodeValuesPresenter
{
    /// <summary>
    /// The rows of the code values' list. A row that changes while it is in the list is kept in
    /// ChangedItems, the rows a presenter's Commit writes back to the setup.
    /// </summary>
    public class CodeValueCollection : ObservableCollection<CodeValueViewModel>
    {
        public CodeValueCollection()
        {
            ChangedItems = new HashSet<CodeValueViewModel>();
        }

        /// <summary>The rows changed since they were added.</summary>
        public HashSet<CodeValueViewModel> ChangedItems { get; }

        protected override void InsertItem(int index, CodeValueViewModel item)
        {
            base.InsertItem(index, item);
            if (item != null)
                item.PropertyChanged += OnItemChanged;
        }

        protected override void SetItem(int index, CodeValueViewModel item)
        {
            Release(this[index]);
            base.SetItem(index, item);
            if (item != null)
                item.PropertyChanged += OnItemChanged;
        }

        protected override void RemoveItem(int index)
        {
            Release(this[index]);
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (CodeValueViewModel item in this)
                Release(item);
            base.ClearItems();
        }

        private void Release(CodeValueViewModel item)
        {
            if (item == null)
                return;
            item.PropertyChanged -= OnItemChanged;
            ChangedItems.Remove(item);
        }

        private void OnItemChanged(object sender, PropertyChangedEventArgs e)
        {
            ChangedItems.Add((CodeValueViewModel)sender);
        }
    }
}
