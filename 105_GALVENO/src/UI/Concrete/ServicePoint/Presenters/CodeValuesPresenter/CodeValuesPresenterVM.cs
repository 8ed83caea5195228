/*
 * Holds the calculation setup and modeler that a code-values presenter works with; the EC2
 * subclass passes both straight to the abstract base and adds nothing else.
 */
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.Setup;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CodeValuesPresenter
{
  abstract class CodeValuesPresenterVM
  {
    internal CodeValuesPresenterVM(ICalculationSetup setup, IRcsModeler rcsModeler)
    {
      Setup = setup;
      RcsModeler = rcsModeler;
    }

    internal ICalculationSetup Setup { get; set; }
    internal IRcsModeler RcsModeler { get; set; }
  }

  class CodeValuesPresenterEC2VM : CodeValuesPresenterVM
  {
    internal CodeValuesPresenterEC2VM(ICalculationSetup setup, IRcsModeler rcsModeler) : base(setup, rcsModeler)
    {
    }
  }
}
