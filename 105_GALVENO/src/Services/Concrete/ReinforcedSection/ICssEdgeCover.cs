namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// The concrete cover of one edge of a component's outline (or of one of its openings).
	/// </summary>
	public interface ICssEdgeCover
	{
		/// <summary>The id of the cross-section component whose edge this is.</summary>
		int IdCss { get; set; }

		/// <summary>The index of the opening, or -1 for the outline.</summary>
		int IdOpening { get; set; }

		/// <summary>The index of the edge (segment) in its polyline.</summary>
		int IndexEdge { get; set; }

		/// <summary>The number of the edge that the user sees.</summary>
		int IdEdge { get; }

		EdgeCoverType Type { get; set; }

		/// <summary>The cover.</summary>
		double Cover { get; set; }
	}
}
