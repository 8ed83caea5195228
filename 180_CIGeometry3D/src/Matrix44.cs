using System.Linq;

namespace CI.Geometry3D
{
	/// <summary>
	/// A coordinate system of the 3D space (see <see cref="IMatrix44"/>). Its axes are orthonormal
	/// where it is built from an orthonormal set, and the transforms use them as the matrix columns.
	/// </summary>
	public class Matrix44 : IMatrix44
	{
		public Matrix44()
		{
			SetToIdentity();
		}

		public Matrix44(IMatrix44 source)
			: this(source.Origin, source.AxisX, source.AxisY, source.AxisZ)
		{
		}

		/// <summary>
		/// A system of the axes x and y at the global origin; z is x cross y.
		/// </summary>
		public Matrix44(Vector3D axisX, Vector3D axisY)
			: this(new Point3D(), axisX, axisY, Vector3D.CrossProduct(axisX, axisY))
		{
		}

		/// <summary>
		/// A system of the axes x and y at the origin; z is x cross y.
		/// </summary>
		public Matrix44(IPoint3D origin, Vector3D axisX, Vector3D axisY)
			: this(origin, axisX, axisY, Vector3D.CrossProduct(axisX, axisY))
		{
		}

		public Matrix44(Vector3D axisX, Vector3D axisY, Vector3D axisZ)
			: this(new Point3D(), axisX, axisY, axisZ)
		{
		}

		public Matrix44(IPoint3D origin, Vector3D axisX, Vector3D axisY, Vector3D axisZ)
		{
			Origin = new Point3D(origin);
			AxisX = new Vector3D(axisX);
			AxisY = new Vector3D(axisY);
			AxisZ = new Vector3D(axisZ);
		}

		public Vector3D AxisX { get; set; }

		public Vector3D AxisY { get; set; }

		public Vector3D AxisZ { get; set; }

		public IPoint3D Origin { get; set; }

		public void SetToIdentity()
		{
			Origin = new Point3D();
			AxisX = new Vector3D(1.0, 0.0, 0.0);
			AxisY = new Vector3D(0.0, 1.0, 0.0);
			AxisZ = new Vector3D(0.0, 0.0, 1.0);
		}

		public void SetOrigin(IPoint3D origin)
		{
			Origin = new Point3D(origin);
		}

		/// <summary>
		/// Turns the three axes by the angle (radians, right hand) around the direction of the axis;
		/// the origin stays.
		/// </summary>
		public void Rotate(double angle, Axis axis)
		{
			Rotate(angle, axis == Axis.X ? new Vector3D(1.0, 0.0, 0.0) : axis == Axis.Y ? new Vector3D(0.0, 1.0, 0.0) : new Vector3D(0.0, 0.0, 1.0));
		}

		/// <summary>
		/// Turns the three axes by the angle (radians, right hand) around the direction of the axis;
		/// the origin stays.
		/// </summary>
		public void Rotate(double angle, Vector3D axis)
		{
			AxisX = GeomOperation.Rotate(AxisX, axis, angle);
			AxisY = GeomOperation.Rotate(AxisY, axis, angle);
			AxisZ = GeomOperation.Rotate(AxisZ, axis, angle);
		}

		public IPoint3D TransformToGCS(IPoint3D pointInLcs)
		{
			Vector3D v = TransformToGCS(new Vector3D(pointInLcs.X, pointInLcs.Y, pointInLcs.Z));
			return new Point3D(Origin.X + v.DirectionX, Origin.Y + v.DirectionY, Origin.Z + v.DirectionZ) { Id = pointInLcs.Id };
		}

		public Vector3D TransformToGCS(Vector3D vectorInLcs)
		{
			return (AxisX * vectorInLcs.DirectionX) + (AxisY * vectorInLcs.DirectionY) + (AxisZ * vectorInLcs.DirectionZ);
		}

		/// <summary>
		/// The point of the GCS in this LCS; the axes are taken as orthonormal.
		/// </summary>
		public IPoint3D TransformToLCS(IPoint3D pointInGcs)
		{
			Vector3D v = TransformToLCS(GeomOperation.Subtract(pointInGcs, Origin));
			return new Point3D(v.DirectionX, v.DirectionY, v.DirectionZ) { Id = pointInGcs.Id };
		}

		public Vector3D TransformToLCS(Vector3D vectorInGcs)
		{
			return new Vector3D(Vector3D.DotProduct(vectorInGcs, AxisX), Vector3D.DotProduct(vectorInGcs, AxisY), Vector3D.DotProduct(vectorInGcs, AxisZ));
		}

		/// <summary>The same transforms for WPF points (the CAD links compute in them).</summary>
		public System.Windows.Media.Media3D.Point3D TransformToGCS(System.Windows.Media.Media3D.Point3D pointInLcs)
		{
			IPoint3D p = TransformToGCS(new Point3D(pointInLcs.X, pointInLcs.Y, pointInLcs.Z));
			return new System.Windows.Media.Media3D.Point3D(p.X, p.Y, p.Z);
		}

		public System.Windows.Media.Media3D.Point3D TransformToLCS(System.Windows.Media.Media3D.Point3D pointInGcs)
		{
			IPoint3D p = TransformToLCS(new Point3D(pointInGcs.X, pointInGcs.Y, pointInGcs.Z));
			return new System.Windows.Media.Media3D.Point3D(p.X, p.Y, p.Z);
		}

		public IPoint3D Multiply(IPoint3D pointInLcs) => TransformToGCS(pointInLcs);

		public Vector3D Multiply(Vector3D vectorInLcs) => TransformToGCS(vectorInLcs);

		public IPoint3D TransformToGlobal(IPoint3D pointInLcs) => TransformToGCS(pointInLcs);

		public Vector3D TransformToGlobal(Vector3D vectorInLcs) => TransformToGCS(vectorInLcs);

		public IPoint3D TransformToLocal(IPoint3D pointInGcs) => TransformToLCS(pointInGcs);

		public Vector3D TransformToLocal(Vector3D vectorInGcs) => TransformToLCS(vectorInGcs);

		public IPoint3D TransformPoint(IPoint3D pointInLcs) => TransformToGCS(pointInLcs);

		public IPoint3D Transform(IPoint3D pointInLcs) => TransformToGCS(pointInLcs);

		public IPolyLine3D Transform(IPolyLine3D polylineInLcs) => TransformToGCS(polylineInLcs);

		public Vector3D TransformVector(Vector3D vectorInLcs) => TransformToGCS(vectorInLcs);

		public ISegment3D TransformToGCS(ISegment3D segmentInLcs)
		{
			return GeomOperation.MapPoints(segmentInLcs, TransformToGCS);
		}

		public ISegment3D TransformToLCS(ISegment3D segmentInGcs)
		{
			return GeomOperation.MapPoints(segmentInGcs, TransformToLCS);
		}

		public IPolyLine3D TransformToGCS(IPolyLine3D polylineInLcs)
		{
			return new PolyLine3D(polylineInLcs.Segments.Select(TransformToGCS));
		}

		public IPolyLine3D TransformToLCS(IPolyLine3D polylineInGcs)
		{
			return new PolyLine3D(polylineInGcs.Segments.Select(TransformToLCS));
		}

		public IRegion3D TransformToGCS(IRegion3D regionInLcs)
		{
			return new Region3D(TransformToGCS(regionInLcs.Outline), regionInLcs.Openings.Select(TransformToGCS));
		}

		public IRegion3D TransformToLCS(IRegion3D regionInGcs)
		{
			return new Region3D(TransformToLCS(regionInGcs.Outline), regionInGcs.Openings.Select(TransformToLCS));
		}
	}
}
