namespace PrideZa.ConDesignProposer.Common
{
	/// <summary>
	/// Profile size. E.g. l = 200; thick = 100;
	/// </summary>
	public class CssSize
	{
		public double Width { get; set; }

		public double Height { get; set; }
	}
}
