using GALVENO.StructModel.Libraries.Material;

namespace ValroTra
{
	/// <summary>A holder of the BIM material check's message: The name of a material.</summary>
	internal static class AssistantConverter
	{
		public static string ToggleVector(IMaterial material)
		{
			return material.Name;
		}
	}
}
