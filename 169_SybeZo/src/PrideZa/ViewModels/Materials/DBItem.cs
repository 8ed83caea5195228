/*
 * Holds one labelled bucket of model items within a tree category.
 */
using CI.DataModel;
using System.Collections.Generic;

namespace PrideZa.ViewModels.Materials
{
	public class DBItem
	{
		public List<IModelItem> Items {get;set;}

		public string Label {get;set;}
	}
}
