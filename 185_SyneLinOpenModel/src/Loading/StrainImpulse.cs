namespace SyneLin.OpenModel.Loading
{
	public class StrainImpulse
	{
		public double PsiY { get; set; }
		public double PsiZ { get; set; }
		public double KappaX { get; set; }
		public double KappaY { get; set; }
		public double KappaZ { get; set; }
		public double Epsilon0 { get; set; }
		public double EpsX { get; set; }
		public double PhiX { get; set; }
		public double PhiY { get; set; }
		public double PhiZ { get; set; }
		public double GammaXY { get; set; }
		public double GammaXZ { get; set; }
	}
}
