/*
 * Code-behind for an ItemsContent whose content is loaded from XAML by InitializeComponent.
 */
namespace GALVENO.ConcServicePresentation.Presenters
{
    using GALVENO.UI.Common;

    public partial class TableReinfLayerResults : ItemsContent
    {
        public TableReinfLayerResults()
        {
            InitializeComponent();
        }
    }

}
