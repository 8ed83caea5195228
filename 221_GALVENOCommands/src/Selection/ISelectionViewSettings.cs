using System.Collections.Generic;
using CI.DataModel;

namespace GALVENO.Commands.Selection
{
	/// <summary>
	/// What a view shows as selected: the member being worked on and the members picked in the scene.
	/// </summary>
	public interface ISelectionViewSettings
	{
		IModelItem ActiveMember { get; set; }

		ICollection<IModelItem> SelectedMembers { get; }
	}
}
