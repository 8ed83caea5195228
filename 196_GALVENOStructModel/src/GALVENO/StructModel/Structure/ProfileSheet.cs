namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A profile sheet entered by hand into the project library, when the catalogue entry brings
	/// no section data.
	/// </summary>
	public class ProfileSheet : IProfileSheet
	{
		public string Title { get; set; }
	}
}
