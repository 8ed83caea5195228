using System.Resources;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives the resources that the words of a yes/no setting are translated from (it takes nothing; which of them it gives is in no file, so the section's own member resources are used).</summary>
	internal static class XmlFileManagerDirectorySerializer
	{
		internal static ResourceManager UpdateDirectory()
		{
			return null;
		}
	}
}
