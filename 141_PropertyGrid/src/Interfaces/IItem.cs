using System.Collections.Generic;

namespace PropertyGrid.Interfaces
{
	/// <summary>
	/// An element of the property grid: the grid itself or one of its items.
	/// </summary>
	public interface IItem
	{
		/// <summary>
		/// The items whose visibility follows this one, each with whether it follows inverted.
		/// </summary>
		Dictionary<IItem, bool> VisibleWhen { get; set; }
	}
}
