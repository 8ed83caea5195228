namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
    using GALVENO.UI.Concrete.ServicePoint;

    public partial class ConcreteCover : IUpdateVisibility
    {
        /// <summary>
        /// Initializes a new instance of the ConcreteCover class.
        /// </summary>
        public ConcreteCover()
        {
            // This tab has nothing whose visibility depends on the section, so its
            // UpdateVisibility is left empty.
            this.InitializeComponent();
        }

        /// <inheritdoc/>
        public void UpdateVisibility()
        {
        }
    }
}
