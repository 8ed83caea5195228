using PrideZa.Structure.Presentation;

namespace App.Actions
{
	/// <summary>
	/// Sets the section of the concrete drawing settings.
	/// </summary>
	internal static class SingletonHolder0432
	{
		internal static void Call(ref ConcreteDrawingSettings settings, int sectionId) => settings.SectionId = sectionId;
	}
}
