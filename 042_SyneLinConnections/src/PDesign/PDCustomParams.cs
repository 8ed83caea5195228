namespace SyneLin.Connections.PDesign
{
	/// <summary>The joint category the user chose for a pre-design.</summary>
	public class PDCustomParams : IPDCustomParams
	{
		public Category Category { get; set; }
	}
}
