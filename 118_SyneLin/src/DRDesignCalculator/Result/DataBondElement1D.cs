using AnalysisModel;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>
	/// The bond data of one 1D element of a bar or tendon: the four parameters of its bond law.
	/// The callers name them in three ways, paired here as their formulas use them:
	/// Tau0/Fbd/BondStress, Alpha/Gb/Stiffness, Slip/Rf/SlipLimit and BondStrength/EpsMax.
	/// </summary>
	public class DataBondElement1D : DataElement1D
	{
		public DataBondElement1D(IFemElement1D element1D)
			: base(element1D)
		{
		}

		public DataBondElement1D(float[] points)
			: base(points)
		{
		}

		protected override int ValuesCount() => 4;

		public double Tau0 => GetValue(0);

		public double Alpha => GetValue(1);

		public double Slip => GetValue(2);

		public double BondStrength => GetValue(3);

		public double Fbd => Tau0;

		public double BondStress => Tau0;

		public double Gb => Alpha;

		public double Stiffness => Alpha;

		public double Rf => Slip;

		public double SlipLimit => Slip;

		public double EpsMax => BondStrength;
	}
}
