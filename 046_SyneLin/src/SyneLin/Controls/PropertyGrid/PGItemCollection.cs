namespace SyneLin.Controls.PropertyGrid
{
    using System;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;

    /// <summary>
    /// Rows of a property grid; OnChanged tells of each change of a row's value.
    /// </summary>
    public class PGItemCollection : ObservableCollection<IPropertyGridItem>
    {
        /// <summary>
        /// Raised with the row whose value changed.
        /// </summary>
        public event Action<IPropertyGridItem> OnChanged;

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            foreach (var item in e.OldItems ?? new IPropertyGridItem[0])
            {
                if (item is INotifyPropertyChanged old)
                {
                    old.PropertyChanged -= this.OnItemChanged;
                }
            }

            foreach (var item in e.NewItems ?? new IPropertyGridItem[0])
            {
                if (item is INotifyPropertyChanged added)
                {
                    added.PropertyChanged += this.OnItemChanged;
                }
            }

            base.OnCollectionChanged(e);
        }

        protected override void ClearItems()
        {
            foreach (var item in this)
            {
                if (item is INotifyPropertyChanged old)
                {
                    old.PropertyChanged -= this.OnItemChanged;
                }
            }

            base.ClearItems();
        }

        private void OnItemChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IPropertyGridItem.Value))
            {
                this.OnChanged?.Invoke((IPropertyGridItem)sender);
            }
        }
    }
}
