using PrideZa;

namespace ValroTra
{
	/// <summary>A holder of the project service: Sets the origin of the new project's settings.</summary>
	internal static class ReferenceServiceImageEventArgs
	{
		public static void ToggleVector(ProjectSettings settings, OriginType origin)
		{
			settings.Origin = origin;
		}
	}
}
