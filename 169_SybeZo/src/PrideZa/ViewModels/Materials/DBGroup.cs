/*
 * Holds one labelled top-level category and its sub-buckets for the materials tree.
 */
using CI.DataModel;
using System.Collections.Generic;

namespace PrideZa.ViewModels.Materials
{
	public class DBGroup
	{
		public List<DBItem> Items {get;set;}
		public List<IModelItem> LayerList {get;set;}
		public string Label {get;set;}
	}
}
