namespace SyneLin.WsLibCssClient.Mprl
{
    using System.Collections.Generic;
    using SyneLin.WsLibCssService;

    /// <summary>
    /// The cross-section tables an MPRL navigator lists, under the filter text they were listed by.
    /// </summary>
    public class CssListTableVM : ListTableVM<string>
    {
        public CssListTableVM(IDalMprl service, List<MprlTableInfo> tables, string filter, bool editing)
            : base(service, tables, filter)
        {
            // A section being edited is offered the same tables as a new one.
        }

        public override TableVM CreateTableVM(IDalMprl service, MprlTableInfo table, string filter)
        {
            return new TableVM(service, table);
        }
    }
}
