using CI.DataModel;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app: Adds a model item to the scene's data model.</summary>
	internal static class XmlFileTokenXmlFileInvoker
	{
		internal static void UpdateDirectory(IDataModel target, IModelItem item)
		{
			target.AddDataElement(item);
		}
	}
}
