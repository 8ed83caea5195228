/*
 * A table view model that keeps the filter it is given, while its base receives only the service
 * and table.
 */
using SyneLin.WsLibCssClient.Mprl;
using SyneLin.WsLibCssService;

namespace SyneLin.Mprl
{
	public class FastenerTableVM : TableVM
	{
		private string myFilter;

		public FastenerTableVM(IDalMprl service, MprlTableInfo table, string filter)
			: base(service, table)
		{
			myFilter = filter;
		}
	}
}
