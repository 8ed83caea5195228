using System.Collections.Generic;
using GALVENO.Services.Setup;

namespace GALVENO.Services.Common.ServiceOne
{
	/// <summary>
	/// The checks to run in a member's sections, in order, with the setup they run by.
	/// </summary>
	public interface IServicePointCalcProvider
	{
		ICalculationSetup Setup { get; set; }

		IList<IServicePointCalculator> Calculators { get; set; }
	}
}
