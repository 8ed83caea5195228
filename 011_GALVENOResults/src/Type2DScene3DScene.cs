namespace GALVENO.Results
{
	/// <summary>
	/// Whether results are shown in the 3D scene or in a 2D scene.
	/// </summary>
	public enum Type2DScene3DScene
	{
		Scene3D,
		Scene3DSurface,
		Scene2D,
		Type2DScene,
		One2DScene
	}
}
