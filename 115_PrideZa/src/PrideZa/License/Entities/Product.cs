namespace PrideZa.License.Entities
{
	/// <summary>
	/// The product that a seat is asked for.
	/// </summary>
	public class Product
	{
		public string ProductIdentification { get; set; }
	}
}
