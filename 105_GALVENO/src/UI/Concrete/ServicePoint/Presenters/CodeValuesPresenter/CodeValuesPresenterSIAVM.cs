namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CodeValuesPresenter
{
    using GALVENO.Services.Setup;
    using GALVENO.UI.Services.CodeValuesPresenter;
    using GALVENO.Concrete.SingleCheckProject;

    /// <summary>
    /// Represents a presentation model for the code values presenter.
    /// </summary>
    class CodeValuesPresenterSIAVM : CodeValuesPresenterVM
    {
        /// <summary>
        /// Adds no members; it only gives the SIA presenter a view model type of its own to
        /// recognise.
        /// </summary>
        internal CodeValuesPresenterSIAVM(ICalculationSetup setup, IRcsModeler rcsModeler) : base(setup, rcsModeler)
        {
        }
    }
}
