using System.Collections.Generic;

namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// One row of a relaxation table: the final relaxation of a steel stressed to the given ratio
	/// of its strength, and how it is reached in time.
	/// </summary>
	public interface IRatioRelaxationTable
	{
		/// <summary>The initial stress as a part of the steel's strength.</summary>
		double Ratio { get; set; }

		/// <summary>The final relaxation at <see cref="Ratio"/>.</summary>
		double FinalRelaxation { get; set; }

		/// <summary>The relaxation in time of this row.</summary>
		IList<IRatioDeltatTable> DeltatTable { get; }
	}
}
