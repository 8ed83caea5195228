/*
 * Picks the data template for a slab section-load item from its design code: CODE_SIA gives
 * CodeSIALoadTemplate, CODE_GFRP gives CodeGFRPLoadTemplate, and anything else gives
 * CodeENLoadTemplate. The templates are supplied through the settable properties before the
 * selector is used.
 */
using System.Windows;
using System.Windows.Controls;
using GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation;

namespace GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation
{
    public class SlabSectionLoadTemplateSelector : DataTemplateSelector
    {
        public SlabSectionLoadTemplateSelector()
        { }

        public DataTemplate CodeENLoadTemplate { get; set; }
        public DataTemplate CodeENAnnexDutchLoadTemplate { get; set; }
        public DataTemplate CodeSIALoadTemplate { get; set; }
        public DataTemplate CodeGFRPLoadTemplate { get; set; }
        
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            SlabSectionLoadViewModel model = item as SlabSectionLoadViewModel;

            // A null item or one that is not a SlabSectionLoadViewModel skips the code checks.
            if (model != null)
            {
                if (model.Code == GALVENO.CountryCode.CODE_SIA)
                {
                    return CodeSIALoadTemplate;
                }
                if (model.Code == GALVENO.CountryCode.CODE_GFRP)
                {
                    return CodeGFRPLoadTemplate;
                }
                
            }

            // Fallback for every other code and for items that failed the cast above.
            return CodeENLoadTemplate;
        }
    }
}
