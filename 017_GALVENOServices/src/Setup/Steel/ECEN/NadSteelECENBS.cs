/*
 * Holds four national annex values that InitValues builds at construction and again on
 * RestoreValues, which replaces the whole array and so drops any earlier changes.
 */
namespace GALVENO.Services.Setup.Steel.ECEN
{
	internal class NadSteelECENBS : NadStrategy
	{
		public NadSteelECENBS()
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
			values[2] = new NadValue<double>(Tags.steel_Gamma_m2, 1.1);

			// Unlike the three doubles above, this entry holds an int value, so the array mixes
			// value types.
			values[3] = new NadValue<int>(Tags.steel_NorthAmerica, 2);
		}
	}
}
