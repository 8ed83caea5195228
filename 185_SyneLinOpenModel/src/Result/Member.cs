namespace SyneLin.OpenModel.Result
{
	public class Member
	{
		public int Id { get; set; }
		public MemberType MemberType { get; set; }
	}
}
