using System;
using GALVENO.Services.Concrete.IntDiagram;
using GALVENO.Services.Setup;
using GALVENO.Services.Setup.Concrete.Ec2;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
	/// <summary>Reads what the section results' drawings take from the concrete setup.</summary>
	public static class DrawingWrapper
	{
		/// <summary>
		/// The interaction diagram's settings of a concrete setup (the strain division of EN 1992's
		/// setup; a setup without one leaves it at none).
		/// </summary>
		public static IntDiagramSetting LoadDrawnWrapperSettings(ICalculationSetup concreteSetup)
		{
			var setting = new IntDiagramSetting();
			if (concreteSetup is ConcSetupEc2 setupEc2)
			{
				setting.DivisionStrain = Convert.ToInt32(setupEc2.ValuesArray[(int)ConcSetupEc2.SetupValue.DivisionStrain].ValueObject);
			}

			return setting;
		}
	}
}
