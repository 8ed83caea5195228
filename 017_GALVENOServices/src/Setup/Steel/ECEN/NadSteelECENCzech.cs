/*
 * Provides four national annex values for the same annex code, rebuilt by InitValues on
 * construction and on RestoreValues, which replaces the array outright.
 */
namespace GALVENO.Services.Setup.Steel.ECEN
{
	internal class NadSteelECENCzech : NadStrategy
	{
		public NadSteelECENCzech()
		{
			InitValues();
		}

		public override NationalAnnexCode AnnexCode
		{
			get { return NationalAnnexCode.eur1993_1_1_2005_AC2011; }
		}

		public override void RestoreValues()
		{
			InitValues();
		}

		public override void CheckValues()
		{	

		}

		private void InitValues()
		{
			values = new NadValueBase[4];

			values[0] = new NadValue<double>(Tags.steel_Gamma_m0, 1);
			values[1] = new NadValue<double>(Tags.steel_Gamma_m1, 1);
			// Gamma m2 is set to 1.25 here, while m0 and m1 stay at 1.
			values[2] = new NadValue<double>(Tags.steel_Gamma_m2, 1.25);

			values[3] = new NadValue<int>(Tags.steel_Czech, 1);
		}
	}
}
