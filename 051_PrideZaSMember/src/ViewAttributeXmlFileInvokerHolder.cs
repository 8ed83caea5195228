using PrideZa.Structure.Presentation;

namespace PrideZa.SMember
{
	/// <summary>
	/// The holder call of <see cref="ViewAttributeXmlFileInvoker"/> (declared in SerializeExtensions.cs with its field only), given to it as a
	/// static extension member: gives the structure model generated for the presented project.
	/// </summary>
	internal static class ViewAttributeXmlFileInvokerHolder
	{
		extension(ViewAttributeXmlFileInvoker)
		{
			internal static object UpdateDirectory(IPresentationData source)
			{
				return source.GeneratedModel;
			}
		}
	}
}
