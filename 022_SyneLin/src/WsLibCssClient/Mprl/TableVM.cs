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

        /// <summary>The table's id, as the MPRL navigator names it.</summary>
        public System.Guid MprlId => Table.Id;

        /// <summary>The element picked in the table (null while none is), as the MPRL navigator names it.</summary>
        public string TableVersion
        {
            get => Table.ActualElement;
            set
            {
                Table.ActualElement = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>The table's extra data: the kind the tables were listed by.</summary>
        public string Filter => Table.AddData;

        /// <summary>The table's id, as the material picker names it.</summary>
        public System.Guid Id => Table.Id;

        /// <summary>The element picked in the table, as the material picker names it.</summary>
        public string ActualElement
        {
            get => TableVersion;
            set => TableVersion = value;
        }

        /// <summary>The table's extra data, as the material picker names it.</summary>
        public string AddData => Table.AddData;

        /// <summary>The table's design code under the name the MPRL data keep it by.</summary>
        public CodeType CountryCode => Table.CountryCode.GetCodeType();

        /// <summary>The names of the table's elements, read from the service.</summary>
        public System.Collections.Generic.List<string> Elements => elements ?? (elements = Service.GetElementsSync(Table.Id));

        private System.Collections.Generic.List<string> elements;
    }
}
