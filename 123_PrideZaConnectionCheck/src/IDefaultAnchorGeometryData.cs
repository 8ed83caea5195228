namespace PrideZa.ConnectionCheck
{
	/// <summary>
	/// The cone of an anchor's group in tension as if every anchor of the group were in tension,
	/// with the full embedment depth.
	/// </summary>
	public interface IDefaultAnchorGeometryData
	{
		double DefaultCaMin { get; set; }

		double DefaultAnc { get; set; }

		double DefaultHeff { get; set; }
	}
}
