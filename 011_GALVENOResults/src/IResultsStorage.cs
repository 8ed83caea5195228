namespace GALVENO.Results
{
	/// <summary>
	/// The results of one kind (forces, deformations …) for the model items, looked up by item.
	/// </summary>
	public interface IResultsStorage
	{
		void AddItemResults(CI.DataModel.IModelItem iC, IItemResults res);

		bool ExItemsResults(CI.DataModel.IModelItem iC);

		int GetNumSection(CI.DataModel.IModelItem itemStruct);

		void GetResultsVal(CI.DataModel.IModelItem itemStruct, FEMIdent section, double sectionD, int Lc, out float[] pVal);
	}
}
