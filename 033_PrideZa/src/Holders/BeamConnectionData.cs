/*
 * Holds one beam's data within a connection: the Tekla beam, which end is connected,
 * eccentricities, insert point and direction, angles, local segment matrix, length, fitting planes
 * and centre-of-gravity offset. The constructor hands the new instance, an empty plane list and a
 * default vector to two helper setters; other properties keep their type defaults until assigned.
 */
using System.Collections.Generic;
using System.Windows.Media.Media3D;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tier2 = SyneLin.TeklaLink.ConnectedEndType;

namespace Holders {
	/// <summary>
	/// Data of a beam connected in a connection
	/// </summary>
	internal class BeamConnectionData {
		internal BeamConnectionData() {
			UmberToken.SetFittings(this, new List<GeometricPlane>());
			// Vector3D is a struct, so default(Vector3D) is the zero vector (0,0,0).
			SingletonHolder1142.SetCentreOfGravityOffset(this, default(Vector3D));
		}

		internal Beam Beam { get; set; }

		/// <summary>
		/// Tier2 is the alias for ConnectedEndType declared above.
		/// </summary>
		internal Tier2 ConnectedEnd { get; set; }

		internal double EccentricityX { get; set; }

		internal double EccentricityY { get; set; }

		internal double EccentricityZ { get; set; }

		internal Point3D InsertPoint { get; set; }

		internal Vector3D DirVect { get; set; }

		internal bool IsContinuous { get; set; }

		internal double Alpha { get; set; }

		internal double Beta { get; set; }

		internal double RotationX { get; set; }

		internal bool IsOpositeOrient { get; set; }

		internal Point3D PointInConnection { get; set; }

		internal CI.Geometry3D.Matrix44 LcsSegmentMatrix { get; set; }

		internal double Length { get; set; }

		internal List<GeometricPlane> Fittings { get; set; }

		internal Vector3D CentOfGravityOffsetGCS { get; set; }

		internal bool IsNegativeObject { get; set; }
	}
}
