namespace GALVENO.StructModel.Structure
{
	/// <summary>A group of pretensioned strands laid in a line between two points of the cross-section.</summary>
	public interface ITendonSourceGeometryPretensionedGroupInLine : ITendonSourceGeometryPretensionedGroupBase
	{
		/// <summary>Gets or sets the index of the cross-section component the group begins in.</summary>
		int InxCssComponent { get; set; }

		/// <summary>Gets or sets the index of the cross-section component the group ends in.</summary>
		int InxCssComponentEnd { get; set; }

		/// <summary>Gets or sets the index of the component's edge the group is laid along.</summary>
		int InxCompEdge { get; set; }

		/// <summary>Gets or sets the index of the point the group begins at.</summary>
		int BeginPoint { get; set; }

		/// <summary>Gets or sets the index of the point the group ends at.</summary>
		int EndPoint { get; set; }

		/// <summary>Gets or sets the offset of the first strand from the begin point (y and z in the section's plane).</summary>
		System.Windows.Vector BeginOffset { get; set; }

		/// <summary>Gets or sets the offset of the last strand from the end point (y and z in the section's plane).</summary>
		System.Windows.Vector EndOffset { get; set; }

		/// <summary>Gets or sets the cover of the strands from the edge.</summary>
		double EdgeCover { get; set; }

		/// <summary>Gets or sets the cover of the strands from the left edge.</summary>
		double LeftEdgeCover { get; set; }

		/// <summary>Gets or sets the cover of the strands from the right edge.</summary>
		double RightEdgeCover { get; set; }

		/// <summary>Gets or sets the number of strands in the group.</summary>
		int NumberOfTendonInGroup { get; set; }

		/// <summary>Gets or sets where the end strands are placed.</summary>
		EndBarPositionType EndBarPosition { get; set; }
	}
}
