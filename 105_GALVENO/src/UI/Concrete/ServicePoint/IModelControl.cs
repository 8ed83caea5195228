using CI.DataModel;

namespace GALVENO.UI.Concrete.ServicePoint
{
	/// <summary>
	/// A window that shows a project's model items: the single-check window hands it the project's
	/// container storage, which its controls inherit.
	/// </summary>
	public interface IModelControl
	{
		IContainerStorage ContainerStorage { get; set; }
	}
}
