	/*
	 * Observable collection of result class items, notifying bound views of changes.
	 */
	namespace GALVENO.UI.StructModel
	{
	using GALVENO.StructModel.Loading;
	using System.Collections.ObjectModel;

	public class ListLoadCaseCombi : ObservableCollection<ResultClassItem>

		
	{
		public ListLoadCaseCombi()
		{
		}
	}
}
