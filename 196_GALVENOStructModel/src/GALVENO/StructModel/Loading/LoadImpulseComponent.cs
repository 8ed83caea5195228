namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// A component of a load impulse: the forces along and the moments about the global axes.
	/// </summary>
	public enum LoadImpulseComponent
	{
		Fx,
		Fy,
		Fz,
		Mx,
		My,
		Mz,
	}
}
