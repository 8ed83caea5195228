/*
 * Second level of the tree: a label with the model items listed under it.
 */
using CI.DataModel;
using System.Collections.Generic;

namespace PrideZa.SMember.ViewModels.Materials
{
	public class DBItem
	{
		public DBItem() { }
		public List<IModelItem> Items
		{
			get;
			set;
		}

		public string Label
		{
			get;
			set;
		}
	}
}
