namespace SyneLin.OpenModel.Connection
{
	public class AnchorGrid : BoltGrid
	{
		public ConcreteBlock ConcreteBlock { get; set; }
		public double WasherSize { get; set; }
	}
}
