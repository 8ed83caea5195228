namespace SyneLin.OpenModel.Loading
{
	public class LoadGroupEC : LoadGroup
	{
		public double GammaQ { get; set; }
		public double GammaGInf { get; set; }
		public double GammaGSup { get; set; }
		public double Dzeta { get; set; }
		public double Psi0 { get; set; }
		public double Psi1 { get; set; }
		public double Psi2 { get; set; }
	}
}
