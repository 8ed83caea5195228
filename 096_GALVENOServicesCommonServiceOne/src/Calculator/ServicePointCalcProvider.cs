using System.Collections.Generic;

using GALVENO.Services.Setup;

namespace GALVENO.Services.Common.ServiceOne.Calculator
{
	/// <summary>
	/// This class provides the service point calculators in order of appearance
	/// </summary>
	public class ServicePointCalcProvider : IServicePointCalcProvider
	{
		public ICalculationSetup Setup { get; set; }
		/// <summary>
		/// Order of this list is the order of appearance of the calculators.
		/// </summary>
		public IList<IServicePointCalculator> Calculators { get; set; }
		public ServicePointCalcProvider()
		{
			// Starts empty, so callers can add calculators without a null check.
			Calculators = new List<IServicePointCalculator>();
		}
	}
}
