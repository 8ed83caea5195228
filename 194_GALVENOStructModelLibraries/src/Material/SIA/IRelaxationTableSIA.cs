namespace GALVENO.StructModel.Libraries.Material.SIA
{
	/// <summary>
	/// The relaxation of a prestressing steel of SIA 262, beside EN's
	/// <see cref="ECEN.IRelaxationTableEN"/>: ρ1000, the relaxation after 1000 hours, and the final
	/// relaxation ρ∞.
	/// </summary>
	public interface IRelaxationTableSIA : IRelaxationTable
	{
		double Ro1000 { get; }

		double RoInfinity { get; }
	}
}
