using System.Collections.Generic;

namespace GALVENO.StructModel.Libraries.Material.ECEN
{
	/// <summary>
	/// A relaxation of EN 1992-1-1 given by a table: the final relaxation by the ratio of the initial
	/// stress, each row with its relaxation in time, or one relaxation-in-time table common to all
	/// rows.
	/// </summary>
	public interface IRelaxationTableByTableEN : IRelaxationTableEN
	{
		IList<IRatioRelaxationTable> RatioRelaxation { get; }

		IList<IRatioDeltatTable> CommonDeltatTable { get; }

		/// <summary>Whether <see cref="CommonDeltatTable"/> stands for the rows' own tables.</summary>
		bool UseCommonDeltatTable { get; set; }
	}
}
