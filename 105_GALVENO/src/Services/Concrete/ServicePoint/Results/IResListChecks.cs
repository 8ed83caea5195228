using System.Collections.Generic;
using GALVENO.Results.Checks;

namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// A check of a section over its combinations: the result in each, and the decisive one.
	/// </summary>
	public interface IResListChecks : IResultCheckBase
	{
		/// <summary>Gets the result in each combination.</summary>
		List<IResOneCombiBase> CombiResults { get; }

		/// <summary>Gets the decisive result (the greatest check value); null where there is none.</summary>
		IResOneCombiBase ExtremeCombi { get; }

		/// <summary>The combination checked at the angle (the decisive one where no angle is given), of the calculation kind where one is given.</summary>
		IResOneCombiBase GetCombiAccAngle(double? checkAngle, CalculationType? type = null);

		/// <summary>The combination of the number (<see cref="IResOneCombiBase.Id"/>); null where none has it.</summary>
		IResOneCombiBase GetCombiAccId(int id);
	}
}
