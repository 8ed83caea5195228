namespace StructuralModelTools
{
	/// <summary>
	/// One segment of an arbitrary beam's geometry and the part of a span it covers: the span's
	/// index and the segment's start and end relative to the span (0 to 1).
	/// </summary>
	public class SegmentGeometryForArbitraryBeam
	{
		/// <summary>The segment's index in the member's polyline.</summary>
		public int SegmentIndex { get; private set; }

		/// <summary>The segment's index in the member's polyline (another name of <see cref="SegmentIndex"/>).</summary>
		public int InxSegment
		{
			get { return this.SegmentIndex; }
		}

		/// <summary>The index of the span the segment lies in.</summary>
		public int Id { get; private set; }

		/// <summary>The segment's start, relative to its span.</summary>
		public double Start { get; private set; }

		/// <summary>The segment's end, relative to its span.</summary>
		public double End { get; private set; }

		public void SetSegmentIndex(int segmentIndex)
		{
			this.SegmentIndex = segmentIndex;
		}

		public void SetId(int id)
		{
			this.Id = id;
		}

		public void SetStart(double start)
		{
			this.Start = start;
		}

		public void SetEnd(double end)
		{
			this.End = end;
		}
	}
}
