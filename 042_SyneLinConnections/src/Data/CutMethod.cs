namespace SyneLin.Connections.Data
{
	public enum CutMethod
	{
		/// <summary>
		/// Ordinals are implicit, so inserting a member shifts the values of later ones.
		/// </summary>
		BoundingBox, Surface, Mitre, SurfaceAll,
		SurfaceOnce = Surface,
	}
}
