// Part of the tools of the 3D viewer. The viewer (a renderer) is not rebuilt: these are the plain
// contracts through which the program tells it about the entities it shows.
namespace PrideZa.EyeshotTools.Services
{
	/// <summary>
	/// How the 3D scene names an entity to the user (in its tooltip and status bar).
	/// </summary>
	public class EntityDescription
	{
		/// <summary>
		/// The entity's name as the program gives it, untranslated; empty when it has none.
		/// </summary>
		public string EntityNameRaw { get; set; } = string.Empty;

		/// <inheritdoc/>
		public override string ToString() => EntityNameRaw ?? string.Empty;
	}
}
