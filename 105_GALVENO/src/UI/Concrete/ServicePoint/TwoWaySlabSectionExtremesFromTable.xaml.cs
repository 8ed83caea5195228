using GALVENO.UI.Common;

namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// The view of <see cref="TwoWaySlabSectionExtremesFromTableVM"/>: the extremes' names and one
    /// input table per combination type of a two-way slab's loads.
    /// </summary>
    public partial class TwoWaySlabSectionExtremesFromTable : ObjectPresentationControl
    {
        public TwoWaySlabSectionExtremesFromTable()
        {
            InitializeComponent();
        }
    }
}
