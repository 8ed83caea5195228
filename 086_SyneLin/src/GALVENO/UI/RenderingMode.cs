namespace GALVENO.UI
{
	/// <summary>
	/// How a program's 3D scene draws the structure (the checkbot's drawing setup starts with surfaces; the member app's tabs and store name the others).
	/// </summary>
	public enum RenderingMode
	{
		Surface,
		Flat,
		VisualElementsWithScripts,
		NoModel
	}
}
