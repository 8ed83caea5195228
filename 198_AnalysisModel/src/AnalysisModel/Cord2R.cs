using System;
using CI.Geometry3D;

namespace AnalysisModel
{
	/// <summary>
	/// A rectangular coordinate system of the analysis model given by three points.
	/// </summary>
	public class Cord2R : ICord2R, ICloneable
	{
		public int ID { get; set; }

		/// <summary>The id under the other names of the builders' pieces.</summary>
		public int Id { get => ID; set => ID = value; }

		public int NId { get => ID; set => ID = value; }

		public int GetId() => ID;

		public void SetId(int id) => ID = id;

		public IPoint3D PointX { get; set; }

		public IPoint3D PointY { get; set; }

		public IPoint3D PointZ { get; set; }

		/// <summary>
		/// A copy with its own points.
		/// </summary>
		public object Clone()
		{
			return new Cord2R
			{
				ID = ID,
				PointX = PointX == null ? null : new Point3D(PointX),
				PointY = PointY == null ? null : new Point3D(PointY),
				PointZ = PointZ == null ? null : new Point3D(PointZ),
			};
		}
	}
}
