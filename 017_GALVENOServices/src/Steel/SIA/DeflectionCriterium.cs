namespace GALVENO.Services.Steel.SIA
{
	/// <summary>
	/// The deflection limit a design group's members are checked against, as a part of the span
	/// (L250: span/250).
	/// </summary>
	public enum DeflectionCriterium
	{
		L250,
	}
}
