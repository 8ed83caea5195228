/*
 * Picks a WPF DataTemplate for each settings item by testing its runtime type against a fixed
 * sequence of item classes and returning the template property paired with the first match. Items
 * matching none of them get NoneTemplate.
 */
using PrideZa.SettingsUI.Views.HierarchicalItems;
using PropertyGrid.Models;
using PropertyGrid.Models.PropertyItemModels;
using System.Windows;
using System.Windows.Controls;
using ComboBoxItem = PrideZa.SettingsUI.Views.HierarchicalItems.ComboBoxItem;

namespace PrideZa.SettingsUI.TemplateSelectors
{
    /// <summary>
    /// Templates
    /// </summary>
    public class ModelEntityTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Each template property is assigned by whoever creates the selector; if a property is
        /// left unset, SelectTemplate returns null for the items it matches.
        /// </summary>
        public DataTemplate HierarchicalItemTemplate { get; set; }
        public DataTemplate HeaderWithUnitTemplate { get; set; }
        public DataTemplate TextBoxTemplate { get; set; }
        public DataTemplate ComboBoxItemTemplate { get; set; }
        public DataTemplate ComboBoxItemDictTemplate { get; set; }
        public DataTemplate TextInputItemTemplate { get; set; }
        public DataTemplate CurrencyTextInputItemTemplate { get; set; }
        public DataTemplate TextInputSelectorItemTemplate { get; set; }
        public DataTemplate ListSelectorItemTemplate { get; set; }
        public DataTemplate SelectorItemTemplate { get; set; }
        public DataTemplate RemovableSelectorItemTemplate { get; set; }
        public DataTemplate RemovableTextInputItemTemplate { get; set; }
        public DataTemplate CheckBoxItemTemplate { get; set; }
        public DataTemplate NoneTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Checks run in this order and the first match wins, so an item that is an instance of
            // several listed types gets the template of the earliest check.
            if (item is IdeaTextBoxItem)
                return TextBoxTemplate;
            if (item is TextInputItem)
                return TextInputItemTemplate;
            if (item is CurrencyTextInputItem)
                return CurrencyTextInputItemTemplate;
            if (item is ComboBoxItem)
                return ComboBoxItemTemplate;
            if (item is ComboBoxItemDict)
                return ComboBoxItemDictTemplate;
            if (item is RemovableTextInputItem)
                return RemovableTextInputItemTemplate;
            if (item is TextInputSelectorItem)
                return TextInputSelectorItemTemplate;
            if (item is ListSelectorItem)
                return ListSelectorItemTemplate;
            if (item is SelectorItem)
                return SelectorItemTemplate;
            if (item is RemovableSelectorItem)
                return RemovableSelectorItemTemplate;
            if (item is CheckBoxItem)
                return CheckBoxItemTemplate;
            if (item is HeaderWithUnit)
                return HeaderWithUnitTemplate;
            if (item is HierarchicalItem)
                return HierarchicalItemTemplate;
            // The base DataTemplateSelector.SelectTemplate returns null, so when NoneTemplate is
            // unset an unmatched item gets no template from this selector.
            return NoneTemplate ?? base.SelectTemplate(item, container);
        }
    }
}
