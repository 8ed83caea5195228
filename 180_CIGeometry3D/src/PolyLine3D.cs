using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace CI.Geometry3D
{
	/// <summary>
	/// A 3D polyline of line and arc segments; a model item, as the handlers store it.
	/// </summary>
	public class PolyLine3D : CI.DataModel.ElementBase, IPolyLine3D
	{
		/// <summary>
		/// The polyline with its arcs divided into straight segments.
		/// </summary>
		public PolyLine3D GetDiscretizedPolyline(bool closed)
		{
			return GeomOperation.GetPolylineFromPointList(GeomOperation.GetPolylinePoints(GeomOperation.GetDiscretizedPolyline(this)), closed);
		}

		private readonly List<ISegment3D> segments = new List<ISegment3D>();

		public PolyLine3D()
		{
		}

		public PolyLine3D(IEnumerable<ISegment3D> segments)
		{
			this.segments.AddRange(segments);
		}

		public IList<ISegment3D> Segments => segments;

		public int Count => segments.Count;

		public ISegment3D this[int index] => segments[index];

		public bool IsClosed => segments.Count > 0 && GeomOperation.Distance(segments[0].StartPoint, segments[segments.Count - 1].EndPoint) < GeomOperation.Tolerance;

		public void Add(ISegment3D segment)
		{
			segments.Add(segment);
		}

		public void AddSegment(ISegment3D segment)
		{
			segments.Add(segment);
		}

		public ISegment3D GetSegment(int index)
		{
			return segments[index];
		}

		public IEnumerator<ISegment3D> GetEnumerator()
		{
			return segments.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
