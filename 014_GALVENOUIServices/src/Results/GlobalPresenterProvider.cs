using System.Collections.Generic;

namespace GALVENO.UI.Services.Results
{
	/// <summary>
	/// The presenters of a calculation report in their order, each with the context it shows;
	/// 125's CalcProtocolSteelBuilder reads them by index.
	/// </summary>
	public class GlobalPresenterProvider
	{
		private readonly List<KeyValuePair<object, object>> items;

		public GlobalPresenterProvider(IEnumerable<KeyValuePair<object, object>> presentersWithContext)
		{
			items = new List<KeyValuePair<object, object>>(presentersWithContext);
		}

		public int GetNumObjects()
		{
			return items.Count;
		}

		/// <summary>
		/// An index outside the list leaves both references as they are.
		/// </summary>
		public void GetObject(int index, ref object presenter, ref object context)
		{
			if (index < 0 || index >= items.Count)
			{
				return;
			}

			presenter = items[index].Key;
			context = items[index].Value;
		}
	}
}
