using System.Collections.Generic;
using CI.Geometry3D;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	/// <summary>
	/// A point of the grid that the embedment calculation lays over a piece of a bar: where it lies,
	/// the share of the concrete volume it stands for (its area times the length of its slice, times
	/// its weight), the bars that cover it, and the ids that tie it to the bar's centre and corner
	/// points.
	/// </summary>
	public class IntegrationPoint
	{
		public IPoint3D Location { get; set; }

		/// <summary>The point's position; the same as <see cref="Location"/>.</summary>
		public IPoint3D Point3D
		{
			get => Location;
			set => Location = value;
		}

		/// <summary>The point on the bar's axis that the point was laid out from.</summary>
		public IPoint3D AxisPoint { get; set; }

		/// <summary>The concrete area that the point stands for in its slice.</summary>
		public double Area { get; set; }

		/// <summary>The same as <see cref="Area"/>.</summary>
		public double CrossectionArea
		{
			get => Area;
			set => Area = value;
		}

		public double RadiusY { get; set; }

		public double RadiusZ { get; set; }

		public double RebarArea { get; set; }

		/// <summary>The length of the slice along the bar.</summary>
		public double Length { get; set; }

		public double Weight { get; set; }

		/// <summary>The key of the point in its row of points.</summary>
		public int Index { get; set; }

		/// <summary>The same as <see cref="Index"/>: the key under which the point is removed from its row.</summary>
		public int EnterPoint
		{
			get => Index;
			set => Index = value;
		}

		public int CentralPointId { get; set; }

		public int EndCentralPointId { get; set; }

		public int SecCPointStart { get; set; }

		public int SecCPointEnd { get; set; }

		public bool IsSelected { get; set; }

		public bool IsEndSelected { get; set; }

		/// <summary>The areas of the bars whose outline covers the point.</summary>
		public IList<double> Reinforcements { get; } = new List<double>();

		/// <summary>The embedment ratios that the neighbouring bars give the point.</summary>
		public IList<double> VecReal { get; } = new List<double>();

		public double P { get; set; }

		public double Ry { get; set; }

		public double Rz { get; set; }
	}
}
