using CI.DataModel;
using CI.ProjectData;

namespace ValroTra
{
	/// <summary>A holder of the project service: The factory of the project data of a storage, for a country.</summary>
	internal static class IconStackImageEventArgs
	{
		public static ProjectDataClassFactory ToggleVector(IContainerStorage storage, GALVENO.CountryCode code)
		{
			return new ProjectDataClassFactory(storage, code);
		}
	}
}
