namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CodeValuesPresenter
{
    using GALVENO.Services.Setup;
    using GALVENO.UI.Services.CodeValuesPresenter;
    using GALVENO.Concrete.SingleCheckProject;

    /// <summary>
    /// Represents a presentation model for the code values presenter.
    /// </summary>
    class CodeValuesPresenterGFRPVM : CodeValuesPresenterVM
    {
        /// <summary>
        /// Adds no members; the type exists so OnModelChanged in the GFRP presenter can recognise
        /// it and take both the setup and the modeler from it.
        /// </summary>
        internal CodeValuesPresenterGFRPVM(ICalculationSetup setup, IRcsModeler rcsModeler) : base(setup, rcsModeler)
        {
        }
    }
}
