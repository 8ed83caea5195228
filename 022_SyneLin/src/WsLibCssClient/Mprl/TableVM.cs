namespace SyneLin.WsLibCssClient.Mprl
{
    using CI.Common;
    using SyneLin.WsLibCssService;

    /// <summary>
    /// View model of one MPRL table in a tables navigator: the table as the service lists it, and
    /// the service that reads its elements.
    /// </summary>
    public class TableVM : NotifyPropertyChangedImpl
    {
        public TableVM(IDalMprl service, MprlTableInfo table)
        {
            Service = service;
            Table = table;
        }

        /// <summary>The service the table was listed by.</summary>
        protected IDalMprl Service { get; }

        /// <summary>The table: its id, design code, extra data and the element picked in it.</summary>
        public MprlTableInfo Table { get; }
    }
}
