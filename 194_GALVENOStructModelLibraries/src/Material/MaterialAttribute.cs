namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// The kind of material a cross-section component is made of, as the section editor sorts its
	/// components into concrete and steel rows.
	/// </summary>
	public enum MaterialAttribute
	{
		/// <summary>A material that is neither concrete nor structural steel (or none).</summary>
		Other,

		Concrete,

		Steel
	}
}
