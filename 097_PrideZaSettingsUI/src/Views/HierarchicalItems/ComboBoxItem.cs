using PrideZa.SettingsStore.BasicTypes;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;

namespace PrideZa.SettingsUI.Views.HierarchicalItems
{
    /// <summary>
    /// Tree item whose choices are a plain list, shown in a combo box.
    /// </summary>
    public class ComboBoxItem : HierarchicalItem
    {
        /// <summary>
        /// Get and set adapted
        /// </summary>
        public IList Items { get; set; }

        /// <summary>
        /// Create new panel
        /// </summary>
        /// <param name="title"></param>
        /// <param name="content"></param>
        /// <param name="items"></param>
        /// <param name="parent"></param>
        /// <param name="subItems"></param>
        /// <param name="propertyInfo"></param>
        public ComboBoxItem(string title,
                            object content,
                            IEnumerable items,
                            IHierarchicalItem parent,
                            ObservableCollection<IHierarchicalItem> subItems,
                            PropertyInfo propertyInfo)
            : base(title, content, parent, subItems, propertyInfo)
        {
            // The explicit cast throws InvalidCastException if items is not an IList, such as a
            // bare LINQ query. A null argument gives null Items.
            Items = (IList)items;
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public ComboBoxItem()
        {
        }

        /// <summary>
        /// Set Items
        /// </summary>
        /// <param name="items"></param>
        public void SetItems(IEnumerable items)
        {
            // Same cast rule as the constructor: the argument must already implement IList.
            Items = (IList)items;
        }
    }
}
