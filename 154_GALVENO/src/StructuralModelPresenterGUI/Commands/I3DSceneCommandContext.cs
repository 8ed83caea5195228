namespace GALVENO.StructuralModelPresenterGUI.Commands
{
	/// <summary>
	/// The context that the model presenter hands to the commands of its 3D scene
	/// (StructuralModelPresenterVM is one); the commands reach the scene's handlers through the
	/// presenter's IHandlerController.
	/// </summary>
	public interface I3DSceneCommandContext
	{
	}
}
