namespace GALVENO.StructModel.Structure
{
	/// <summary>What the horizontal position of a tendon's span point (or of a point in a cross-section) is measured from.</summary>
	public enum HorizontalDistanceFrom
	{
		Start,
		End,
		Current,
		StartBeam,
		EndBeam,
		Middle,
		Centre,
		FromCenter,
		Left,
		Right,
		FromLeft,
		FromRight,
	}
}
