namespace SyneLin.WsLibCssClient.Mprl
{
    using System.Collections.Generic;
    using System.Linq;
    using CI.Common;
    using SyneLin.WsLibCssService;

    /// <summary>
    /// View model of the tables a navigator lists: one <see cref="TableVM"/> for each table the
    /// service found, each made by the derived list with the list's filter.
    /// </summary>
    /// <typeparam name="T">Type of the filter the tables were listed with.</typeparam>
    public abstract class ListTableVM<T> : NotifyPropertyChangedImpl
    {
        protected ListTableVM(IDalMprl service, List<MprlTableInfo> tables, T filter)
        {
            Service = service;
            Filter = filter;
            Tables = tables.Select(t => CreateTableVM(service, t, filter)).ToList();
        }

        protected IDalMprl Service { get; }

        /// <summary>The filter the tables were listed with.</summary>
        public T Filter { get; }

        /// <summary>The listed tables, in the service's order.</summary>
        public IList<TableVM> Tables { get; }

        /// <summary>Makes the view model of one listed table.</summary>
        public abstract TableVM CreateTableVM(IDalMprl service, MprlTableInfo table, T filter);

        private TableVM selectedTable;

        /// <summary>The table shown in the navigator.</summary>
        public TableVM SelectedTable
        {
            get => selectedTable;
            set
            {
                selectedTable = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Selects the table of the id with the element of that name picked in it; the first
        /// table, with nothing picked, when no listed table has the id.
        /// </summary>
        public void SelectTable(System.Guid tableId, string element)
        {
            TableVM table = Tables.FirstOrDefault(t => t.MprlId == tableId);
            if (table != null)
                table.TableVersion = element;
            SelectedTable = table ?? Tables.FirstOrDefault();
        }

        /// <summary>Preselects the table and element the picker opens on, as <see cref="SelectTable"/>.</summary>
        public void Initialize(System.Guid tableId, string element) => SelectTable(tableId, element);
    }
}
