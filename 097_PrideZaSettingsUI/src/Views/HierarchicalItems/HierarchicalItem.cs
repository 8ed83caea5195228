using CI.Common.UnitConverters;
using PrideZa.SettingsStore.Actions;
using PrideZa.SettingsStore.BasicTypes;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace PrideZa.SettingsUI.Views.HierarchicalItems
{
    /// <summary>
    /// One node of a settings tree: a group (title and sub-items) or, with a PropertyInfo, the
    /// editor of one settings property. An edit of its content, and an item added to or removed
    /// from the tree, go up to the root, which tells <see cref="ItemChanged"/> (the settings dialog
    /// hands it on to the settings store).
    /// </summary>
    public class HierarchicalItem : IHierarchicalItem, INotifyPropertyChanged
    {
        private object content;

        public HierarchicalItem()
        {
        }

        public HierarchicalItem(string title)
        {
            Title = title;
        }

        public HierarchicalItem(string title, IHierarchicalItem parent)
        {
            Title = title;
            Parent = parent;
        }

        public HierarchicalItem(string title, object content, IHierarchicalItem parent, ObservableCollection<IHierarchicalItem> subItems, PropertyInfo propertyInfo)
        {
            Title = title;
            this.content = content;
            Parent = parent;
            SubItems = subItems;
            PropertyInfo = propertyInfo;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Raised on the root when an item of its tree is edited, added or removed.</summary>
        public event Action<IHierarchicalItem, ActionType> ItemChanged;

        public string Title { get; set; }

        public string SuperTitle { get; set; }

        public double TitleConversionFactor { get; set; } = 1;

        public double SuperTitleConversionFactor { get; set; } = 1;

        /// <summary>
        /// The edited value; a change is handed on as an update of the item's property. A number
        /// above the item's <see cref="UpperLimit"/> (where one is set) is capped at it.
        /// </summary>
        public object Content
        {
            get => content;
            set
            {
                if (UpperLimit > 0 && double.TryParse(value?.ToString().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out double number) && number > UpperLimit)
                {
                    value = UpperLimit;
                }

                if (Equals(content, value))
                {
                    return;
                }

                content = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Content)));
                Notify(this, ActionType.Update);
            }
        }

        /// <summary>The unit and number format the content is shown in.</summary>
        public UnitsEnum Units { get; private set; }

        public string Format { get; private set; }

        public double MetaData { get; set; }

        public bool Enabled { get; set; } = true;

        public IHierarchicalItem Parent { get; set; }

        public ObservableCollection<IHierarchicalItem> SubItems { get; set; }

        public PropertyInfo PropertyInfo { get; set; }

        public double UpperLimit { get; set; }

        public bool ParentTitleEqualsTo(string value) => Parent != null && Parent.Title == value;

        public void HierarchicalItemAdded(IHierarchicalItem item) => Notify(item, ActionType.Add);

        public void HierarchicalItemRemoved(IHierarchicalItem item) => Notify(item, ActionType.Remove);

        public void SetTitle(string title, double conversionFactor = 1)
        {
            Title = title;
            TitleConversionFactor = conversionFactor;
        }

        public void SetSuperTitle(string title, double conversionFactor)
        {
            SuperTitle = title;
            SuperTitleConversionFactor = conversionFactor;
        }

        /// <summary>
        /// Sets the value the item starts with; it is not an edit. A price per mass (unit Mass, kept
        /// per kg) is shown per the chosen mass unit, as the title's factor reads a typed one back.
        /// </summary>
        public void SetContent(object content, UnitsEnum unitsEnum = UnitsEnum.Number, string format = "")
        {
            this.content = unitsEnum == UnitsEnum.Mass && content is double price ? price / UnitDataControler.Instance.UnitDataObject(UnitsEnum.Mass).SelectedUnit.Convert(1d) : content;
            Units = unitsEnum;
            Format = format;
        }

        public void SetPropertyInfo(PropertyInfo propertyInfo) => PropertyInfo = propertyInfo;

        public void SetParent(IHierarchicalItem parent) => Parent = parent;

        private void Notify(IHierarchicalItem item, ActionType actionType)
        {
            if (Parent is HierarchicalItem parent)
            {
                parent.Notify(item, actionType);
            }
            else
            {
                ItemChanged?.Invoke(item, actionType);
            }
        }
    }
}
