using System;
using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A point of a bar's axis, with the bend of the bar at it.
	/// </summary>
	[Serializable]
	public class RebarPoint3D : Point3D, IRebarPoint3D
	{
		public RebarPoint3D()
		{
		}

		public RebarPoint3D(double x, double y, double z)
			: base(x, y, z)
		{
		}

		public RebarPoint3D(double x, double y, double z, double bendRadius)
			: base(x, y, z)
		{
			BendRadius = bendRadius;
		}

		/// <summary>A copy of the point; a bar's point keeps its bend.</summary>
		public RebarPoint3D(IPoint3D source)
			: base(source)
		{
			if (source is IRebarPoint3D rebarPoint)
			{
				BendRadius = rebarPoint.BendRadius;
				BendDiameterFactor = rebarPoint.BendDiameterFactor;
				PointType = rebarPoint.PointType;
			}
		}

		public double BendRadius { get; set; }

		public double BendingRadius => BendRadius;

		public double BendDiameterFactor { get; set; }

		public int PointType { get; set; }

		public IRebarPoint3D Copy()
		{
			return new RebarPoint3D(this);
		}

		public void Translate(Vector3D translation)
		{
			Translate(translation, 1.0);
		}
	}
}
