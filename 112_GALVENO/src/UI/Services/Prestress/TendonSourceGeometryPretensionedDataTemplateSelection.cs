/*
 * Picks the data template for a pretensioned tendon geometry by its view model type: the on-edge
 * group gets OnEdgeTemplate, the in-line group gets InLineTemplate, and every other item gets
 * NoneTemplate.
 */
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Services.Prestress
{
    public class TendonSourceGeometryPretensionedDataTemplateSelection : DataTemplateSelector
    {
        public TendonSourceGeometryPretensionedDataTemplateSelection()
        {
        }

        public DataTemplate OnEdgeTemplate
        {
            get; set;
        }

        public DataTemplate InLineTemplate
        {
            get; set;
        }

        public DataTemplate NoneTemplate
        {
            get; set;
        }

        /// <summary>
        /// Null and non-geometry items fall through to NoneTemplate, as do geometry view models of
        /// other kinds.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is TendonSourceGeometryViewModel geometryVM)
            {
                if (geometryVM is TendonSourceGeometryPretensionedGroupOnEdgeViewModel)
                {
                    return OnEdgeTemplate;
                }
                else if (geometryVM is TendonSourceGeometryPretensionedGroupInLineViewModel)
                {
                    return InLineTemplate;
                }

                return NoneTemplate;
            }

            return NoneTemplate;
        }
    }
}
