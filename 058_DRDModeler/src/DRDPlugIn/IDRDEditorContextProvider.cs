namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// Hands the editor's library items and commands the context of the item being edited now
	/// (the DRD editor registers itself as the provider; a lone item serves itself).
	/// </summary>
	public interface IDRDEditorContextProvider
	{
		/// <summary>Gets the context of the item being edited.</summary>
		IDRDEditorContext ActualContext { get; }
	}
}
