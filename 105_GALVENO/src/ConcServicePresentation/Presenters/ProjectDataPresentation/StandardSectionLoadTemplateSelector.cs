/*
 * Picks the load-input template by the Code of a StandardSectionLoadViewModel: Slovakia gets
 * CodeSIALoadTemplate, Croatia gets CodeGFRPLoadTemplate, and every other country, or any item
 * that is not that view model, gets CodeENLoadTemplate.
 */
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation
{
    public class StandardSectionLoadTemplateSelector : DataTemplateSelector
    {
        public StandardSectionLoadTemplateSelector()
        {
        }
        /// <summary>
        /// These templates are assigned by whoever creates the selector; a template left unset is
        /// returned as null for its case.
        /// </summary>
        public DataTemplate CodeENLoadTemplate { get; set; }
        public DataTemplate CodeSIALoadTemplate { get; set; }
        public DataTemplate CodeGFRPLoadTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            StandardSectionLoadViewModel sectViewModel = item as StandardSectionLoadViewModel;
            if (sectViewModel != null)
            {
                if (sectViewModel.Code == CountryCode.Slovakia)
                {
                    return CodeSIALoadTemplate;
                }
                else if (sectViewModel.Code == CountryCode.Croatia)
                {
                    return CodeGFRPLoadTemplate;
                }
            }
            return CodeENLoadTemplate;
        }
    }
}
