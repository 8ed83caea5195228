namespace GALVENO.StructModel.Libraries.Material.ECEN
{
	/// <summary>
	/// The relaxation of a prestressing steel of EN 1992-1-1 (3.3.2): ρ1000, the relaxation after
	/// 1000 hours, and the final relaxation ρ∞.
	/// </summary>
	public interface IRelaxationTableEN : IRelaxationTable
	{
		double Ro1000 { get; }

		double RoInfinity { get; }
	}
}
