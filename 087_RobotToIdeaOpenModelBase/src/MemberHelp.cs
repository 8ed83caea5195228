namespace RobotToIdeaOpenModelBase
{
	/// <summary>What the link keeps of a Robot bar that it made a member of: its number, name and length, and the member's id.</summary>
	public class MemberHelp
	{
		public int Number { get; set; }
		public string Name { get; set; }
		public int IDEA_Id { get; set; }
		public double Length { get; set; }
	}
}
