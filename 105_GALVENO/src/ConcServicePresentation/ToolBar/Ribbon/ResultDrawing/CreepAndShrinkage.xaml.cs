namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
    using GALVENO.UI.Concrete.ServicePoint;

    public partial class CreepAndShrinkage : IUpdateVisibility
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CreepAndShrinkage"/> class.
        /// </summary>
        public CreepAndShrinkage()
        {
            this.InitializeComponent();
        }

        /// <inheritdoc/>
        public void UpdateVisibility()
        {
            var svm = this.DataContext as SingleCheckViewModel;

            // This tab keeps no visibility state of its own. Updating is handed to the view model,
            // which refreshes the ribbon and buttons.
            svm.UpdateRibbonAndButtons();
        }
    }
}
