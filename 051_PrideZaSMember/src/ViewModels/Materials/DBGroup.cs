/*
 * Top level of a two-level tree: a labelled group whose Items are labelled DBItem sub-groups.
 */
using CI.DataModel;
using System.Collections.Generic;

namespace PrideZa.SMember.ViewModels.Materials
{
	public class DBGroup
	{
		public DBGroup() { }
		public List<DBItem> Items
		{
			get;
			set;
		}

		public List<IModelItem> LayerList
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
