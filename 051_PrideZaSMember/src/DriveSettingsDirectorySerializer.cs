using GALVENO.StructModel.Structure;
using PrideZa.Structure.Presentation;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives the substructure of the presented data.</summary>
	internal static class DriveSettingsDirectorySerializer
	{
		internal static ISubStructure UpdateDirectory(IPresentationData source)
		{
			return source.SubStructure;
		}
	}
}
