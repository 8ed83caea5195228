using System.Collections.Generic;
using CI.DataModel;

namespace SyneLin.ConnectionPresenter
{
	/// <summary>
	/// A block of scene items drawn as one: a builder that merges another builder's drawing into a
	/// scene puts the drawn items into a group tagged with its group id.
	/// </summary>
	public class GroupElement : ElementBase
	{
		/// <summary>Gets or sets the id that tags the group's block in the scene.</summary>
		public int GroupId { get; set; } = -1;

		/// <summary>Gets the items of the group.</summary>
		public List<IModelItem> Items { get; } = new List<IModelItem>();
	}
}
