using PrideZa.Plugin;

namespace ValroTra
{
	/// <summary>A holder of the project service: Whether the BIM application is a CAD program.</summary>
	internal static class ReferenceLoader
	{
		public static bool ToggleVector(IApplicationBIM application)
		{
			return application.IsCAD();
		}
	}
}
