namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// Concrete: its basic compressive strength.
	/// </summary>
	public interface IMatConcrete : IMaterial
	{
		/// <summary>Basic compressive strength.</summary>
		double Fc { get; }
	}
}
