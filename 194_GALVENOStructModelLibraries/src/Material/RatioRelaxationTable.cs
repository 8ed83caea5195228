using System;
using System.Collections.Generic;

namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// One row of a relaxation table with its own relaxation-in-time rows.
	/// </summary>
	[Serializable]
	public class RatioRelaxationTable : IRatioRelaxationTable
	{
		public double Ratio { get; set; }

		public double FinalRelaxation { get; set; }

		public IList<IRatioDeltatTable> DeltatTable { get; } = new List<IRatioDeltatTable>();
	}
}
