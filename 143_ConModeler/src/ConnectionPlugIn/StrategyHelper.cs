using SyneLin.Connections.Model;
using SyneLin.WsLibCssService;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Whether a selection or a part that the commands look up is there: a selection holds a value
	/// when it names an item (its id is not 0), a part or material when it was found.
	/// </summary>
	public static class StrategyHelper
	{
		public static bool HasValue(this SelectOpCmdProp selection)
		{
			return selection != null && selection.ActualId != 0;
		}

		public static bool HasValue(this IConnectionPart part)
		{
			return part != null;
		}

		public static bool HasValue(this MaterialData material)
		{
			return material != null;
		}
	}
}
