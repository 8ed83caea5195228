using System.Collections.Generic;

namespace AnalysisModel
{
	/// <summary>
	/// The property of a linear spring element.
	/// </summary>
	public class PBush : IPBush
	{
		public int Id { get; set; }

		public IDictionary<int, double> Stiffness { get; } = new SortedDictionary<int, double>();

		public void AddKxxyKyy(int direction, double stiffness)
		{
			Stiffness[direction] = stiffness;
		}

		public int GetId() => Id;
	}
}
