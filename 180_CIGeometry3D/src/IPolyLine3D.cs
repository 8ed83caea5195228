using System.Collections.Generic;

namespace CI.Geometry3D
{
	/// <summary>
	/// A 3D polyline: a chain of line and arc segments, each starting where the one before ends.
	/// </summary>
	public interface IPolyLine3D : IEnumerable<ISegment3D>
	{
		/// <summary>Gets the id of the polyline in the model's storage.</summary>
		int Id { get; }

		IList<ISegment3D> Segments { get; }

		int Count { get; }

		ISegment3D this[int index] { get; }

		/// <summary>
		/// True where the last segment ends at the start of the first one.
		/// </summary>
		bool IsClosed { get; }

		void Add(ISegment3D segment);

		void AddSegment(ISegment3D segment);

		ISegment3D GetSegment(int index);
	}
}
