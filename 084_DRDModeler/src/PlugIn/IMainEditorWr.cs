namespace DRDModeler.PlugIn
{
	/// <summary>
	/// The main editor's data wrapper (<see cref="MainEditorWr"/>) as the container holds it and
	/// the main editor's view model hands it on.
	/// </summary>
	public interface IMainEditorWr
	{
	}
}
