namespace GALVENO.Results
{
	/// <summary>
	/// One model item's results: values by section and load case, the sections' positions along
	/// the item, and the value count per point.
	/// </summary>
	public interface IItemResults
	{
		int NumSection();

		int NumCase();

		int NumVal();

		FEMIdent GetFEMIdent(int sectInx);

		IIdentSection GetDx(FEMIdent Section);

		void SetResultsVal(FEMIdent section, int Lc, float[] pVal);

		void GetResultsVal(FEMIdent section, double rezX, int Lc, out float[] pVal);

		void GetResultsValAllLc(FEMIdent section, double rezX, out float[] pVal);

		unsafe float* GetResultsValAllLcUnSafe(float* buffer, FEMIdent section);
	}
}
