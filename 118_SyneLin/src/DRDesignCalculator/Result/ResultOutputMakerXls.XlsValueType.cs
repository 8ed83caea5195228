namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>
	/// Class that can be used for creating Excel file directly from result model..
	/// </summary>
	public partial class ResultOutputMakerXls
	{
		/// <summary>
		/// XlsValueType enum.
		/// </summary>
		public enum XlsValueType
		{
			/// <summary>
			/// Members take implicit sequential values starting at zero, so None is the default.
			/// Inserting or reordering members shifts the numbers of all later ones.
			/// </summary>
			None,
			CrtCheckStress,
			CrtCheckStrain,
			CrtStressEq,
			CrtStrainEq,
			CrtDirections,
			CrtCoeffKc,
			RfCheckStress,
			RfCheckYieldStress,
			RfCheckStrain,
			RfStrain,
			RfStress,
			RfBondCheckStress,
			RfBondCheckStrain,
			RfBondCheckForce,
			RfBondStrain,
			RfBondStress,
			RfBondForce,
			TdCheckStress,
			TdCheckYieldStress,
			TdCheckStrain,
			TdStrain,
			TdStress,
			DeflUx,
			DeflUy,
			DeflFiz,
			CrtStrain1,
			CrtStrain2,
			CrtStress1,
			CrtStress2,
			CrtStrainX,
			CrtStrainY,
			CrtStrainXY,
			CrtStressX,
			CrtStressY,
			CrtStressXY,
			CrackWidth,
			CrackCheck,
			CrackSr,
			CrtSLCheck,
			CrtSLStress,
			RfSLCheck,
			RfSLStress,
			DeflUst,
			DeflUlt,
			DeflDeltaU,
			DeflUtot
		}
	}
}
