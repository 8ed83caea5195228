using GALVENO.Services.Common;
using GALVENO.StructModel;

namespace ValroTra
{
	/// <summary>A holder of the project service: The structural model of the service input.</summary>
	internal static class ResourceSettings
	{
		public static IStructuralModel ToggleVector(IServiceInputParam inputParam)
		{
			return inputParam.StructuralModel;
		}
	}
}
