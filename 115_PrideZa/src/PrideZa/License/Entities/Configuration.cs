namespace PrideZa.License.Entities
{
	/// <summary>
	/// What a seat reservation asks for: the product and its version.
	/// </summary>
	public class Configuration
	{
		public Product Product { get; set; }

		public string Version { get; set; }
	}
}
