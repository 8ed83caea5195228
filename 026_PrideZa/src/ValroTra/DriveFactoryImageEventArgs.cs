using CI.ProjectData;
using GALVENO.Services.Concrete;

namespace ValroTra
{
	/// <summary>A holder of the project service: New concrete project data, added to the storage.</summary>
	internal static class DriveFactoryImageEventArgs
	{
		public static IProjectDataConcrete ToggleVector(ProjectDataClassFactory factory)
		{
			return factory.CreateProjectDataConcrete();
		}
	}
}
