using System.Collections.Generic;
using CI.Common.CheckMember;
using CI.DataModel;

namespace GALVENO.Results
{
	/// <summary>
	/// The items a results service shows results of. ListUI holds them as they were selected; List
	/// holds the items whose results are read, each once: a selected design member stands there
	/// for its members.
	/// </summary>
	public class SelectionItemList
	{
		public SelectionItemList()
		{
			this.List = new List<IModelItem>();
			this.ListUI = new List<IModelItem>();
		}

		/// <summary>
		/// The items whose results are read.
		/// </summary>
		public IList<IModelItem> List { get; private set; }

		/// <summary>
		/// The items as they were selected.
		/// </summary>
		public IList<IModelItem> ListUI { get; private set; }

		public ResultCheckIntity ResultCheckIntity { get; set; }

		/// <summary>
		/// Empties the selection; with clearResults the items whose results are read too.
		/// </summary>
		public void ClearUI(bool clearResults)
		{
			this.ListUI.Clear();
			if (clearResults)
			{
				this.List.Clear();
			}
		}

		/// <summary>
		/// Selects an item whose own results are read; one selected twice counts once.
		/// </summary>
		public void AddItemToSelectionUI(IModelItem item)
		{
			AddOnce(this.ListUI, item);
			AddOnce(this.List, item);
		}

		/// <summary>
		/// Selects a design member; the results are read on its members.
		/// </summary>
		public void AddDesignMemberToSelectionUI(IModelItem designMember)
		{
			AddOnce(this.ListUI, designMember);
			var members = designMember is IDesignMember dm ? dm.Members : new List<IModelItem> { designMember };
			foreach (IModelItem member in members)
			{
				AddOnce(this.List, member);
			}
		}

		private static void AddOnce(IList<IModelItem> list, IModelItem item)
		{
			if (item != null && !list.Contains(item))
			{
				list.Add(item);
			}
		}
	}
}
