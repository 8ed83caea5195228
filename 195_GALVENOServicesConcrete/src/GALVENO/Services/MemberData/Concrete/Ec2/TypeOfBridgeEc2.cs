namespace GALVENO.Services.MemberData.Concrete.Ec2
{
	/// <summary>
	/// The kind of bridge a member of an EN 1992-2 check belongs to, which picks the fatigue rules
	/// of annex NN (road or railway bridges) and the traffic categories. The versions of the parts
	/// name the values in several ways; the other names are the same values.
	/// </summary>
	public enum TypeOfBridgeEc2
	{
		/// <summary>A road bridge.</summary>
		Road,
		Roadway = Road,
		RoadBridges = Road,

		/// <summary>A railway bridge.</summary>
		Rail,
		Railway = Rail,
		RailwayBridges = Rail,

		/// <summary>A footbridge.</summary>
		FootBridges,

		/// <summary>No kind of bridge is given.</summary>
		Undefined,
	}
}
