using CI.SceneDrw2D;

namespace CI.ControlLibraryWpf
{
	/// <summary>
	/// A presenter of a 2D scene, as the handlers of its clicks see it.
	/// </summary>
	public interface IFrameworkDepend
	{
		/// <summary>
		/// The scene presented, or null.
		/// </summary>
		Scene2D Scene { get; }
	}
}
