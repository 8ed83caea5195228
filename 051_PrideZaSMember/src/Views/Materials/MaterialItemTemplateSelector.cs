/*
 * Picks the data template for each item: objects implementing ICrossSection get
 * CrossSectionTemplate and everything else, null included, gets ModelItemTemplate. Both templates
 * are assigned from outside through the properties.
 */
using GALVENO.StructModel.Libraries.CrossSection;
using ConModeler.SMember.Common.ViewModel.Materials;
using PrideZa.SMember.ViewModels.Materials;
using CI.StructuralElements.Libraries.Steel;
using CI.StructuralElements.Libraries.Concrete;
using System.Windows;
using System.Windows.Controls;

namespace PrideZa.SMember.Views.Materials
{
    public class MaterialItemTemplateSelector : DataTemplateSelector
    {
        public MaterialItemTemplateSelector() : base()
        {
        }

        public DataTemplate CrossSectionTemplate { get; set; }
        public DataTemplate ModelItemTemplate { get; set; }
        /// <summary>
        /// If the chosen property was never set, null is returned and WPF applies its default
        /// template lookup.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (!(item is ICrossSection))
            {
                return this.ModelItemTemplate;
            }

            return this.CrossSectionTemplate;
        }
    }
}
