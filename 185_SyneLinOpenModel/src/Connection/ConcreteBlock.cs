namespace SyneLin.OpenModel.Connection
{
	public class ConcreteBlock
	{
		public string Material { get; set; }
		public double Length { get; set; }
		public double Height { get; set; }
		public double Width { get; set; }
		public double Lenght { get; set; }
	}
}
