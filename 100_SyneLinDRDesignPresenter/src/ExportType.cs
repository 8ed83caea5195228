namespace SyneLin.DRDesignPresenter
{
	/// <summary>
	/// The file a scene is drawn for, when it is exported.
	/// </summary>
	public enum ExportType
	{
		/// <summary>The scene is not exported.</summary>
		None,

		/// <summary>The scene goes to a DXF file.</summary>
		Dxf,
	}
}
