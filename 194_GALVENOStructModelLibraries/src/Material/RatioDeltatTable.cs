using System;

namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// One row of a relaxation-in-time table.
	/// </summary>
	[Serializable]
	public class RatioDeltatTable : IRatioDeltatTable
	{
		public double Deltat { get; set; }

		public double RelativeRelaxation { get; set; }
	}
}
