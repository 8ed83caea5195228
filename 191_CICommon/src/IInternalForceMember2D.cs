namespace CI.Common
{
	/// <summary>
	/// The internal forces of a 2D member (a slab or a wall) per unit width: its moments, in-plane
	/// forces and shears.
	/// </summary>
	public interface IInternalForceMember2D
	{
		double Mx { get; set; }

		double My { get; set; }

		double Mxy { get; set; }

		double Nx { get; set; }

		double Ny { get; set; }

		double Nxy { get; set; }

		double Qx { get; set; }

		double Qy { get; set; }
	}
}
