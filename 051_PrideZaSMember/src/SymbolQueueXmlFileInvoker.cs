using CI.Common.CheckMember;
using CI.DataModel;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: finds a design member by its id.</summary>
	internal static class SymbolQueueXmlFileInvoker
	{
		internal static void UpdateDirectory(IContainer<IDesignMember> container, int id, ref IDesignMember member)
		{
			container.TryGetItem(id, out member);
		}
	}
}
