using CI.Geometry3D;
using GALVENO.StructModel.Structure;

namespace StructuralModelTools
{
	/// <summary>
	/// A point of a bar laid along its parent's path: the parent's point moved onto the bar, with
	/// the local system of the bar's shape at it and its relative position along the path.
	/// </summary>
	public class RebarPoint3DProjected : RebarPoint3D
	{
		private double relativeDiameter = 1.0;
		private IMatrix44 lcsNew;

		/// <summary>A projected point starting from a parent's point; no point starts at the origin.</summary>
		public RebarPoint3DProjected(IRebarPoint3D source)
		{
			if (source != null)
			{
				this.X = source.X;
				this.Y = source.Y;
				this.Z = source.Z;
				this.BendRadius = source.BendRadius;
				this.BendDiameterFactor = source.BendDiameterFactor;
				this.PointType = source.PointType;
			}
		}

		/// <summary>The point's position along the path, relative to the path's length.</summary>
		public double RelativePositionAlongPolyLine3D { get; private set; }

		/// <summary>Sets the point's position along the path, relative to the path's length.</summary>
		public void SetLengthRatio(double lengthRatio)
		{
			this.RelativePositionAlongPolyLine3D = lengthRatio;
		}

		/// <summary>Sets the bar's diameter at the point, relative to its own (0 where the parent has no point).</summary>
		public void SetRelativeDiameter(double diameter)
		{
			this.relativeDiameter = diameter;
		}

		/// <summary>Sets the local system of the bar's shape at the point.</summary>
		public void SetLcsNew(IMatrix44 lcs)
		{
			this.lcsNew = lcs;
		}

		/// <summary>Gets the local system of the bar's shape at the point.</summary>
		public IMatrix44 GetLcsNew()
		{
			return this.lcsNew;
		}
	}
}
