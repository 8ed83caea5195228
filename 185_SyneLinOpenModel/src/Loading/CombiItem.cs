namespace SyneLin.OpenModel.Loading
{
	public class CombiItem
	{
		public int Id { get; set; }
		public double Coeff { get; set; }
		public double Quotient { get; set; }
		public ReferenceElement LoadCase { get; set; }
		public ReferenceElement Combination { get; set; }
		public ReferenceElement CombiInputEC { get; set; }
		public double Factor { get; set; }
	}
}
