namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A profile sheet of the project library (taken from the MPRL catalogue or entered by hand),
	/// listed under its title.
	/// </summary>
	public interface IProfileSheet
	{
		string Title { get; set; }
	}
}
