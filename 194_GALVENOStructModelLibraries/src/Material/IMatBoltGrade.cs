namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// The grade of a bolt (its material): the grade's name ("8.8", "10.9", ...) and its ultimate strength,
	/// which the code bridges' bolt resistances read.
	/// </summary>
	public interface IMatBoltGrade : IMaterial
	{
		string GradeName { get; set; }

		double Fu { get; set; }
	}
}
