namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// One value of a load case's imperfection: the amplitude of one buckling mode.
	/// </summary>
	public interface IImperfectionValue
	{
		double Val { get; set; }
	}
}
