namespace AnalysisModel
{
	/// <summary>
	/// A bar element between two nodes.
	/// </summary>
	public interface IFemElement1D : IAnalysisElemBase
	{
		int BeginNodeId { get; set; }

		int EndNodeId { get; set; }

		double Length { get; set; }

		/// <summary>The kind of the element (beam, truss, spring, rigid link, ...).</summary>
		FemElement1DType Type { get; }

		/// <summary>The id of the element's physical type (section property).</summary>
		int PhysicalTypeId { get; set; }

		/// <summary>The segment of the structure that the element stands for.</summary>
		CI.Geometry3D.ISegment3D Segment { get; set; }

		/// <summary>The offsets of the element's ends from its nodes, in global axes.</summary>
		double BeginOffsetX { get; set; }

		double BeginOffsetY { get; set; }

		double BeginOffsetZ { get; set; }

		double EndOffsetX { get; set; }

		double EndOffsetY { get; set; }

		double EndOffsetZ { get; set; }

		/// <summary>The reference vector of the element's local z axis.</summary>
		double RefVectorX { get; set; }

		double RefVectorY { get; set; }

		double RefVectorZ { get; set; }

		/// <summary>The direction of the element's local y axis.</summary>
		double OrientationX { get; set; }

		double OrientationY { get; set; }

		double OrientationZ { get; set; }

		/// <summary>The direction of the element's local x axis.</summary>
		double LocalX { get; set; }

		double LocalY { get; set; }

		double LocalZ { get; set; }

		/// <summary>The element's id (Id).</summary>
		int GetId();

		/// <summary>
		/// The angle (radians, about the local x axis) from the local y axis that the reference vector
		/// gives to the element's orientation (the y axis its results are given in); 0 where the axes
		/// are not set.
		/// </summary>
		double GetAlpha();
	}
}
