using PrideZa.BIM.Common;

namespace SyneLin.Connections.Topology
{
	/// <summary>
	/// The items sorter hands back the member it picked; a member made by a classified beam
	/// (its Parent) is cloned as that classified beam.
	/// </summary>
	public static class ClassifiedMemberExtensions
	{
		public static object Clone(this Member member)
		{
			return (member?.Parent as ClassifiedBeam)?.Clone();
		}
	}
}
