namespace SyneLin.OpenModel.Result
{
	public class Member
	{
		public int Id { get; set; }
		/// <summary>A result's member is a 1D member unless its link says otherwise, as the STAAD.Pro and Revit links leave it
		/// and the results' reader (035's ResultsToSMCreator) takes only a Member1D's results as the member's.</summary>
		public MemberType MemberType { get; set; } = MemberType.Member1D;
	}
}
