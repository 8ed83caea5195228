namespace SyneLin.OpenModel.Message
{
	public class IDEAProgressReport
	{
		public int CurrentProgressAmount { get; set; }
	}
}
