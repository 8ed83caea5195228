using CI.DataModel;

namespace GALVENO.Commands.Selection
{
	/// <summary>
	/// What a view shows as selected: the member being worked on.
	/// </summary>
	public interface ISelectionViewSettings
	{
		IModelItem ActiveMember { get; set; }
	}
}
