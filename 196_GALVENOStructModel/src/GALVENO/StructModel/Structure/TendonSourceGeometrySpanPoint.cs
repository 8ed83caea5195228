using System;
using CI.DataModel;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A point of a tendon's source span given by its height, with a straight length of the
	/// tendon through it (at a span's start the straight runs on into the span, at its end it
	/// comes out of it).
	/// </summary>
	[Serializable]
	public class TendonSourceGeometrySpanPoint : ElementBase, ITendonSourceGeometrySpanPoint
	{
		/// <inheritdoc/>
		public VerticalDistanceFrom VerticalDistance { get; set; }

		/// <inheritdoc/>
		public double VerticalDistanceValue { get; set; }

		/// <inheritdoc/>
		public double StraightLength { get; set; }
	}
}
