/*
 * A template selector that returns BaseLoadTemplate for every item, including null, so all staged
 * section loads share one template whatever their code.
 */
using System.Windows;
using System.Windows.Controls;
using GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation;

namespace GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation
{
    public class StagedSectionLoadTemplateSelector : DataTemplateSelector
    {
        public StagedSectionLoadTemplateSelector()
        { }

        public DataTemplate BaseLoadTemplate { get; set; }
        
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            return BaseLoadTemplate;
        }
    }
}
