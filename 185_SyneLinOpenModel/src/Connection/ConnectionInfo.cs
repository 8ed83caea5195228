namespace SyneLin.OpenModel.Connection
{
	public class ConnectionInfo
	{
		public string Identifier { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }
	}
}
