namespace SyneLin.WsLibCssClient.Mprl
{
    using System.Collections.Generic;
    using SyneLin.WsLibCssService;

    /// <summary>
    /// The material (and fastener) tables an MPRL navigator lists, under the filter text they were listed by.
    /// </summary>
    public class MaterialListTableVM : ListTableVM<string>
    {
        public MaterialListTableVM(IDalMprl service, List<MprlTableInfo> tables, string filter)
            : base(service, tables, filter)
        {}

        public override TableVM CreateTableVM(IDalMprl service, MprlTableInfo table, string filter)
        {
            return new TableVM(service, table);
        }
    }
}
