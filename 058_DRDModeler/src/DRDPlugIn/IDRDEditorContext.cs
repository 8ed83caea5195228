namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// What the editor's library items and commands are given to read and change the editor's data
	/// (the DRD editor item implements it).
	/// </summary>
	public interface IDRDEditorContext
	{
		/// <summary>Gets the editor's data: geometry, reinforcement, loads, materials...</summary>
		DRDDataContract DataWs { get; }

		/// <summary>Gets the item's DR model.</summary>
		SyneLin.DRDesign.IDRModel2D DRDesignModel2D { get; }
	}
}
