using PrideZa.Structure.Presentation;
using PrideZa.Structure.Results;

namespace PrideZa.SMember
{
	/// <summary>
	/// The holder call of <see cref="TreeNodeSiteXmlFileInvoker"/> (declared in SerializeExtensions.cs with its field only), given to it as a
	/// static extension member: gives the results of the presented data.
	/// </summary>
	internal static class TreeNodeSiteXmlFileInvokerHolder
	{
		extension(TreeNodeSiteXmlFileInvoker)
		{
			internal static Results UpdateDirectory(IPresentationData source)
			{
				return source.Results;
			}
		}
	}
}
