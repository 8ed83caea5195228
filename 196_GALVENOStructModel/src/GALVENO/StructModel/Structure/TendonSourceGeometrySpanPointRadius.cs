using System;
using CI.DataModel;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A point of a tendon's source span over a support, where two spans meet: its height, the
	/// smallest radius the tendon may turn with there, and the straight lengths on each side.
	/// </summary>
	[Serializable]
	public class TendonSourceGeometrySpanPointRadius : ElementBase, ITendonSourceGeometrySpanPointRadius
	{
		/// <inheritdoc/>
		public VerticalDistanceFrom VerticalDistance { get; set; }

		/// <inheritdoc/>
		public double VerticalDistanceValue { get; set; }

		/// <inheritdoc/>
		public double MinRadius { get; set; }

		/// <inheritdoc/>
		public double StraightLengthLeft { get; set; }

		/// <inheritdoc/>
		public double StraightLengthRight { get; set; }
	}
}
