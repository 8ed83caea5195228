namespace DRDModeler.PlugIn
{
	/// <summary>
	/// The main editor's view model (<see cref="MainEditorVM"/>) as the item view models reach it
	/// through the container.
	/// </summary>
	public interface IMainEditorVM
	{
		IMainEditorWr Wrapper { get; }
	}
}
