using System.Collections.Generic;

namespace SyneLin.OpenModel.Result
{
	/// <summary>
	/// The mesh elements of one plate (or weld) of a connection.
	/// </summary>
	public class PlateElements
	{
		public PlateElements()
		{
			Elements = new List<FemElement>();
		}

		public PlateElements(int capacity)
		{
			Elements = new List<FemElement>(capacity);
		}

		public int PlateUID { get; set; }
		public StructuralPlateType PlateType { get; set; }
		public List<FemElement> Elements { get; set; }
	}
}
