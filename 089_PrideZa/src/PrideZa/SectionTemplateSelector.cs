/*
 * Picks which of four settable DataTemplates a WPF container uses for a ProductViewModel, choosing
 * by its Product value.
 */
using System.Windows;
using System.Windows.Controls;
using PrideZa.ViewModels;

namespace PrideZa
{
    public class SectionTemplateSelector : DataTemplateSelector
    {
        public DataTemplate BimSectionTemplate { get; set; }
        public DataTemplate ConcreteSectionTemplate { get; set; }
        public DataTemplate HomeSectionTemplate { get; set; }
        public DataTemplate SteelSectionTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is ProductViewModel productViewModel)
            {
                switch (productViewModel.Product)
                {
                    case Product.Home: return HomeSectionTemplate;
                    case Product.Concrete: return ConcreteSectionTemplate;
                    case Product.Steel: return SteelSectionTemplate;
                    case Product.Bim: return BimSectionTemplate;
                }
            }

            // Items that are not a ProductViewModel, and Product values without a case, fall back
            // to the base selector. A matching case whose template was never set returns null.
            return base.SelectTemplate(item, container);
        }
    }
}
