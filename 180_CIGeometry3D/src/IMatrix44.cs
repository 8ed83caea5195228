namespace CI.Geometry3D
{
	/// <summary>
	/// A coordinate system of the 3D space: the origin and the three axes of a local system (LCS)
	/// given in the global one (GCS), which make a 4x4 transformation matrix.
	/// </summary>
	public interface IMatrix44
	{
		Vector3D AxisX { get; set; }

		Vector3D AxisY { get; set; }

		Vector3D AxisZ { get; set; }

		IPoint3D Origin { get; set; }

		IPoint3D TransformToGCS(IPoint3D pointInLcs);

		Vector3D TransformToGCS(Vector3D vectorInLcs);

		ISegment3D TransformToGCS(ISegment3D segmentInLcs);

		IPolyLine3D TransformToGCS(IPolyLine3D polylineInLcs);

		IRegion3D TransformToGCS(IRegion3D regionInLcs);

		IPoint3D TransformToLCS(IPoint3D pointInGcs);

		Vector3D TransformToLCS(Vector3D vectorInGcs);

		ISegment3D TransformToLCS(ISegment3D segmentInGcs);

		IPolyLine3D TransformToLCS(IPolyLine3D polylineInGcs);

		IRegion3D TransformToLCS(IRegion3D regionInGcs);

		/// <summary>
		/// The matrix times the point: the point of this LCS in the GCS.
		/// </summary>
		IPoint3D Multiply(IPoint3D pointInLcs);

		Vector3D Multiply(Vector3D vectorInLcs);

		IPoint3D TransformToGlobal(IPoint3D pointInLcs);

		Vector3D TransformToGlobal(Vector3D vectorInLcs);

		IPoint3D TransformToLocal(IPoint3D pointInGcs);

		Vector3D TransformToLocal(Vector3D vectorInGcs);

		IPoint3D TransformPoint(IPoint3D pointInLcs);

		IPoint3D Transform(IPoint3D pointInLcs);

		IPolyLine3D Transform(IPolyLine3D polylineInLcs);

		Vector3D TransformVector(Vector3D vectorInLcs);

		void Rotate(double angle, Vector3D axis);

		void SetOrigin(IPoint3D origin);

		void SetToIdentity();
	}
}
