namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// Where the coordinates of a reinforcement creator's bars are given from: a point in the
	/// section's coordinate system, or a vertex of the cross-section's outline. <see cref="LCS"/>
	/// and <see cref="compLCS"/> are the names the longitudinal reinforcement's view gives them.
	/// </summary>
	public enum CoordType
	{
		Point,
		Vertex,
		LCS = Point,
		compLCS = Vertex,
	}
}
