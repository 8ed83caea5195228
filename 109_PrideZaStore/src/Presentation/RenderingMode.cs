namespace PrideZa.Store.Presentation
{
	/// <summary>
	/// How the checkbot's 3D scene draws the structure; the drawing setup starts with surfaces.
	/// </summary>
	public enum RenderingMode
	{
		Surface
	}
}
