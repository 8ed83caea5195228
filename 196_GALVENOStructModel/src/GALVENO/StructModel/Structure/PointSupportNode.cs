using System;
using CI.DataModel;
using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A support of the structure in a point.
	/// </summary>
	[Serializable]
	public class PointSupportNode : ElementBase, IPointSupportNode, ISupportGeneral
	{
		private IPoint3D geoPoint;

		public PointSupportNode()
		{
		}

		/// <summary>
		/// A copy of the support at the same point.
		/// </summary>
		public PointSupportNode(IPointSupportNode source)
		{
			Name = source.Name;
			geoPoint = source.GeoPoint;
			if (source is ISupportGeneral support)
			{
				SupportTypeX = support.SupportTypeX;
				SupportTypeY = support.SupportTypeY;
				SupportTypeZ = support.SupportTypeZ;
				SupportTypeRX = support.SupportTypeRX;
				SupportTypeRY = support.SupportTypeRY;
				SupportTypeRZ = support.SupportTypeRZ;
			}
		}

		/// <inheritdoc/>
		public SupportTypeInDirrection SupportTypeX { get; set; }

		/// <inheritdoc/>
		public SupportTypeInDirrection SupportTypeY { get; set; }

		/// <inheritdoc/>
		public SupportTypeInDirrection SupportTypeZ { get; set; }

		/// <inheritdoc/>
		public SupportTypeInDirrection SupportTypeRX { get; set; }

		/// <inheritdoc/>
		public SupportTypeInDirrection SupportTypeRY { get; set; }

		/// <inheritdoc/>
		public SupportTypeInDirrection SupportTypeRZ { get; set; }

		/// <summary>The stiffness of a flexible support about X and along Y.</summary>
		public double FlexibleStiffnessRX { get; set; }

		public double FlexibleStiffnessY { get; set; }

		/// <summary>
		/// A node support holds the node in the global axes; the system sits at its point (at the
		/// global origin while it has none).
		/// </summary>
		public IMatrix44 GetCoordinateSystemMatrix()
		{
			IPoint3D origin = geoPoint ?? new Point3D();
			return new Matrix44(origin, new Vector3D(1.0, 0.0, 0.0), new Vector3D(0.0, 1.0, 0.0), new Vector3D(0.0, 0.0, 1.0));
		}

		/// <inheritdoc/>
		public IPoint3D GeoPoint
		{
			get
			{
				return geoPoint;
			}

			set
			{
				geoPoint = value;
				NotifyPropertyChanged(nameof(GeoPoint));
			}
		}
	}
}
