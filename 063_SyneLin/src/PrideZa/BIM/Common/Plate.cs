using CI.Geometry3D;
using System.Collections.Generic;

namespace PrideZa.BIM.Common
{
	/// <summary>
	/// SD Interface: ISelectionDataPlate. A plate of the CAD model: its coordinate system, the
	/// points of its outline and its thickness.
	/// </summary>
	public class Plate : Item
	{
		public Plate(object parent, IMatrix44 lcs, List<IPoint3D> points, double thickness) : base(parent)
		{
			LCS = lcs;
			Points = points;
			Thickness = thickness;
		}

		public IMatrix44 LCS { get; }

		public List<IPoint3D> Points { get; }

		public double Thickness { get; }

		/// <summary>
		/// The sorter's name for Thickness.
		/// </summary>
		public double t => Thickness;
	}
}
