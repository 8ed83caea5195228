using AnalysisModel;

namespace PrideZa.SMember
{
	/// <summary>
	/// The holder call of <see cref="PackageQueueDirectorySerializer"/> (declared in Package.cs with its field only), given to it as a
	/// static extension member: gives the id of an FE element.
	/// </summary>
	internal static class PackageQueueDirectorySerializerHolder
	{
		extension(PackageQueueDirectorySerializer)
		{
			internal static int UpdateDirectory(IAnalysisElemBase element)
			{
				return element.Id;
			}
		}
	}
}
