/*
 * Chooses a settings template from a MaterialType value: S gives SteelMode and C gives
 * ConcreteMode.
 */
using System.Windows;
using System.Windows.Controls;
using PrideZa.SettingsUI.Steel;
using SyneLin.WsLibCssService;

namespace PrideZa.Views
{
    /// <summary>
    /// Selects the template by the material type of the item.
    /// </summary>
    public class SettingsTemplateSelector : DataTemplateSelector
    {
        public SettingsTemplateSelector()
        {
        }

        public DataTemplate SteelMode { get; set; }
        public DataTemplate ConcreteMode { get; set; }

        public override DataTemplate SelectTemplate(
                            object item, DependencyObject container)
        {
            if (item is MaterialType)
            {
                MaterialType type = (MaterialType)item;

                if (type == MaterialType.S)
                {
                    return SteelMode;
                }
                else if (type == MaterialType.C)
                {
                    return ConcreteMode;
                }
            }
            // Reached for other MaterialType values and non-MaterialType items, and also when the
            // matching template property is unset and returns null.
            return base.SelectTemplate(item, container);
        }
    }
}
