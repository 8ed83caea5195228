namespace SyneLin.WsLibCssService
{
	/// <summary>
	/// The ids of the records that the library items of the cross-section service keep in their
	/// data beside their own records.
	/// </summary>
	public enum CssPropertiesId
	{
		/// <summary>A fastener's grade: the <see cref="MaterialMprlData"/> of its material.</summary>
		FASTENER_MATERIAL = 20,
	}
}
