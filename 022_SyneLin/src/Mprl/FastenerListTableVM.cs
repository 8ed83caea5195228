/*
 * Specializes the generic list-table view model so that each table it builds is a FastenerTableVM
 * that receives the service, table info and filter.
 */
using System.Collections.Generic;
using SyneLin.WsLibCssClient.Mprl;
using SyneLin.WsLibCssService;

namespace SyneLin.Mprl
{
	public class FastenerListTableVM : ListTableVM<string>
	{
		public FastenerListTableVM(IDalMprl service, List<MprlTableInfo> tables, string filter)
			: base(service, tables, filter)
		{
		}

		/// <summary>
		/// The base passes each table together with the shared filter.
		/// </summary>
		public override TableVM CreateTableVM(IDalMprl service, MprlTableInfo table, string filter)
		{
			return new FastenerTableVM(service, table, filter);
		}
	}
}
