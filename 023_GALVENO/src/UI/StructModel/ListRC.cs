/*
 * Observable collection of selection items for results, for list binding.
 */
using GALVENO.StructModel.Loading;
using System.Collections.ObjectModel;

namespace GALVENO.UI.StructModel
{
	public class ListRC : ObservableCollection<ISelectionItemForResults>
	{
		public ListRC()
		{
		}
	}
}
