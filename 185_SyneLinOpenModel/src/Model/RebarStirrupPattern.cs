namespace SyneLin.OpenModel.Model
{
	public class RebarStirrupPattern
	{
		public double Distance { get; set; }
		public int Count { get; set; }
	}
}
