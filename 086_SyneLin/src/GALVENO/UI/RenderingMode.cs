namespace GALVENO.UI
{
	/// <summary>
	/// How a program's 3D scene draws the structure (the checkbot's drawing setup starts with surfaces).
	/// </summary>
	public enum RenderingMode
	{
		Surface
	}
}
