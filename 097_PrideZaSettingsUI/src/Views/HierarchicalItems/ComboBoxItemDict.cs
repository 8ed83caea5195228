using PrideZa.SettingsStore.BasicTypes;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;

namespace PrideZa.SettingsUI.Views.HierarchicalItems
{
    /// <summary>
    /// Tree item whose choices are key-value pairs, shown in a combo box.
    /// </summary>
    public class ComboBoxItemDict : HierarchicalItem
    {
        /// <summary>
        /// Get and set adapted
        /// </summary>
        public IDictionary Items { get; set; }

        /// <summary>
        /// Create new panel
        /// </summary>
        /// <param name="title"></param>
        /// <param name="content"></param>
        /// <param name="items"></param>
        /// <param name="parent"></param>
        /// <param name="subItems"></param>
        /// <param name="propertyInfo"></param>
        public ComboBoxItemDict(string title,
                                object content,
                                object items,
                                IHierarchicalItem parent,
                                ObservableCollection<IHierarchicalItem> subItems,
                                PropertyInfo propertyInfo)
            : base(title, content, parent, subItems, propertyInfo)
        {
            // Items is typed object, so nothing is checked at compile time. A value that is not an
            // IDictionary throws InvalidCastException here.
            Items = (IDictionary)items;
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public ComboBoxItemDict()
        {
        }

        /// <summary>
        /// Set Items
        /// </summary>
        /// <param name="items"></param>
        public void SetItems(object items)
        {
            // Same runtime cast rule as the constructor. Null is accepted and leaves Items null.
            Items = (IDictionary)items;
        }
    }
}
