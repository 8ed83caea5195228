namespace GALVENO.Services.MemberData.Concrete.Ec2
{
	/// <summary>
	/// The traffic category of a road bridge member of an EN 1992-2 fatigue check (the member data's
	/// choice, printed with the member data under EN 1992-2).
	/// </summary>
	public enum TrafficCategoriesEc2
	{
		TrafficCategory0,
		TrafficCategory1,
		TrafficCategory2,
		TrafficCategory3,
	}
}
