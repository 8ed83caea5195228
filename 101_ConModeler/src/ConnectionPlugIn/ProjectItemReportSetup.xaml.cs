/*
 * Builds the view models behind the report setup tree of a connection project. The factory maps
 * each report paragraph ID to a header string and, for most paragraphs, a two-way binding between
 * the paragraph's check state and a report-setup property on the data context. The project-items
 * paragraph gets a ProjectItemsFilter as its children. That filter is bound to the data context's
 * connection list and report range, rebuilds its contents whenever either changes, and announces
 * each rebuild as a collection reset.
 */
using System;
using System.Windows.Controls;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Windows;
using SyneLin.IdeaProject;
using SyneLin.WsBase;
using SyneLin.Controls.Report;
using SyneLin.WsBasicTypes.Report;
using System.Windows.Data;
using ConModeler.PlugIn;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Interaction logic for ProjectItemReportSetup.xaml
    /// </summary>
    public partial class ProjectItemReportSetup : UserControl
    {
        public ProjectItemReportSetup()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// Creates the paragraph view models for the report setup tree and maps tree nodes back to
    /// paragraph IDs. It holds no state.
    /// </summary>
    internal class ConReportParagraphVMFactory : IReportParagraphVMFactory
    {
        public ConReportParagraphVMFactory()
        {
            
        }


        /// <summary>
        /// Each known ID picks a header and a binding path on dataContext. A null path gives a
        /// paragraph with no check binding.
        /// </summary>
        public ReportParagraphVM CreateReportParagraphVM(ReportParagraph paragraph, object dataContext)
        {
            switch (paragraph.ID)
            {
                case "RP_ProjectData":
                    return CreateReportParagraphVM(Properties.Resource.PgCssTask1, "Wrapper.ReportSetup.ProjData", paragraph, dataContext);
                case "RP_ProjectMaterials":
                    return CreateReportParagraphVM(Properties.Resource.PgCssTask3, "Wrapper.ReportSetup.Materials", paragraph, dataContext);
                case "RP_ProjectSettings":
                    return CreateReportParagraphVM(Properties.Resource.ProjectSettings, "Wrapper.ReportSetup.CodeSetup", paragraph, dataContext);
                case "RP_TheoreticalBackground":
                    return CreateReportParagraphVM(Properties.Resource.ThBackground, "Wrapper.ReportSetup.TheoreticalBckg", paragraph, dataContext);
                case "RP_Paragraph":
                    return CreateReportParagraphVM(Properties.Resource.Paragraph, null, paragraph, dataContext);
                case "RP_SoftwareInfo":
                    return CreateReportParagraphVM(Properties.Resource.SoftwareInfo, "Wrapper.ReportSetup.SoftwareInfo", paragraph, dataContext);
                case "RP_ProjectItems":
                    // Only this paragraph has children: a live, filtered list of the project's
                    // connections, built from the same dataContext.
                    return CreateReportParagraphVM(Properties.Resource.ProjectItems, null, paragraph, dataContext, CreateChildren(dataContext));
                default:
                    // An unknown ID is not an error. It yields a paragraph headed "Not found" that
                    // keeps the ID, so RetrieveParagraphID can still match it.
                    return new ReportParagraphVM() { Header = "Not found", ID = paragraph.ID };
            }

        }

        /// <summary>
        /// Gives the ID of a tree node, whether the node is a paragraph view model or a
        /// project-item tuple from ProjectItemsFilter. Any other object gives null.
        /// </summary>
        public string RetrieveParagraphID(object paragraph)
        {
            if (paragraph is ReportParagraphVM)
            {
                return (paragraph as ReportParagraphVM).ID;
            }
            if (paragraph is Tuple<Visibility, ConnDataVM>)
            {
                // Project items have no paragraph of their own, so the ID is built from the
                // connection's Id: Id 12 gives "RP_ProjectItem_12".
                return "RP_ProjectItem_" + (paragraph as Tuple<Visibility, ConnDataVM>).Item2.Id.ToString();
            }
            return null;
        }


        ReportParagraphVM CreateReportParagraphVM(string header, string propertyName, ReportParagraph paragraph, object dataContext, object children = null)
        {
            var m = new ReportParagraphVM() { Header = header, ID = paragraph.ID };
            if (propertyName != null)
            {
                // With TwoWay, checking the paragraph writes back to the property at propertyName
                // on dataContext, and changes to that property update the check state.
                Binding b = new Binding(propertyName);
                b.Source = dataContext;
                b.Mode = BindingMode.TwoWay;
                System.Windows.Data.BindingOperations.SetBinding(m, SyneLin.Controls.Report.ReportParagraphVM.IsCheckedProperty, b);
            }
            else
            {
                // Without a property there is nowhere to store the check state, so the check-state
                // element is collapsed.
                m.IsCheckedVisibility = Visibility.Collapsed;
            }
            m.Children = children;
            return m;
        }

        /// <summary>
        /// Returns a ProjectItemsFilter rather than a plain list, so the children follow later
        /// changes to the connections and to the report range.
        /// </summary>
        private IList<Tuple<Visibility, ConnDataVM>> CreateChildren(object dataContext)
        {
            var filter = new ProjectItemsFilter();

            // OneWay: the filter only reads the range and never writes it back to the report
            // setup.
            Binding b = new Binding("Wrapper.ReportSetup.ReportRange");
            b.Source = dataContext;
            b.Mode = BindingMode.OneWay;
            System.Windows.Data.BindingOperations.SetBinding(filter, ProjectItemsFilter.ReportRangeProperty, b);

            // The range is bound first, so once this binding delivers a list other than null,
            // OnDataSourceChanged fills the filter using the range already in place.
            b = new Binding("Connections");
            b.Source = dataContext;
            b.Mode = BindingMode.OneWay;
            System.Windows.Data.BindingOperations.SetBinding(filter, ProjectItemsFilter.DataSourceProperty, b);

            return filter;
        }


    }

    /// <summary>
    /// A list of (Visibility, connection view model) pairs, rebuilt from DataSource according to
    /// ReportRange and used as the children of the project-items paragraph. The IList members only
    /// forward to the inner list.
    /// </summary>
    public class ProjectItemsFilter : DependencyObject, IList<Tuple<Visibility, ConnDataVM>>, System.Collections.Specialized.INotifyCollectionChanged
    {
        private IList<Tuple<Visibility, ConnDataVM>> myList = new List<Tuple<Visibility, ConnDataVM>>();

        #region Dependency

        public ProjectItemsFilter()
        {
        }
        
        public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register("DataSource", typeof(object), typeof(ProjectItemsFilter), new PropertyMetadata(null, OnDataSourceChanged));

        /// <summary>
        /// Defaults to report_all, so with no bound range every connection is listed.
        /// </summary>
        public static readonly DependencyProperty ReportRangeProperty = DependencyProperty.Register("ReportRange", typeof(ReportSetupData.eReportRange), typeof(ProjectItemsFilter), new PropertyMetadata(ReportSetupData.eReportRange.report_all, OnReportRangeChanged));

        public ReportSetupData.eReportRange ReportRange
        {
            get { return (ReportSetupData.eReportRange)GetValue(ProjectItemsFilter.ReportRangeProperty); }
            set { SetValue(ProjectItemsFilter.ReportRangeProperty, value); }
        }

        public object DataSource
        {
            get { return GetValue(ProjectItemsFilter.DataSourceProperty); }
            set { SetValue(ProjectItemsFilter.DataSourceProperty, value); }
        }

        /// <summary>
        /// Both property callbacks rebuild the whole list, and neither looks at the old or the new
        /// value.
        /// </summary>
        static void OnDataSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ProjectItemsFilter).CreateFilteredList();
        }

        static void OnReportRangeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ProjectItemsFilter).CreateFilteredList();
        }

        private void CreateFilteredList()
        {
            // Any other DataSource, including null, leaves the list as it was and raises no event.
            if (DataSource is DiViewModelList<ConnDataVM> list)
            {
                myList.Clear();
                var items = list.List;
                switch (ReportRange)
                {
                    case ReportSetupData.eReportRange.report_all:
                        // report_all and selected both list every connection and differ only in
                        // the Visibility stored with it: Collapsed here, Visible under selected.
                        for (int i = 0, cntI = items.Count; i < cntI; i++)
                        {
                            myList.Add(new Tuple<Visibility, ConnDataVM>(Visibility.Collapsed, items[i]));
                        }
                        break;
                    case ReportSetupData.eReportRange.selected:
                        for (int i = 0, cntI = items.Count; i < cntI; i++)
                        {
                            myList.Add(new Tuple<Visibility, ConnDataVM>(Visibility.Visible, items[i]));
                        }
                        break;
                    case ReportSetupData.eReportRange.sel_only:
                        // sel_only lists just the list's ActualItem, so three connections give one
                        // pair. A range value outside these three cases leaves the list empty.
                        myList.Add(new Tuple<Visibility, ConnDataVM>(Visibility.Collapsed, (list as DiViewModelList<ConnDataVM>).ActualItem));
                        break;
                }
                // A Reset is raised after every rebuild, even when nothing changed, so bound views
                // reload the whole list.
                OnCollectionChanged(new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
            }
        }

        #endregion Dependency

        #region Implementation of IList<Tuple<Visibility, ConnDataVM>>
        public int IndexOf(Tuple<Visibility, ConnDataVM> item)
        {
            return myList.IndexOf(item);
        }

        /// <summary>
        /// The mutating members change the inner list without raising CollectionChanged, so bound
        /// views see such changes only after the next rebuild.
        /// </summary>
        public void Insert(int index, Tuple<Visibility, ConnDataVM> item)
        {
            myList.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            myList.RemoveAt(index);
        }

        public Tuple<Visibility, ConnDataVM> this[int index] { get => myList[index]; set => myList[index] = value; }

        public void Add(Tuple<Visibility, ConnDataVM> item)
        {
            myList.Add(item);
        }

        public void Clear()
        {
            myList.Clear();
        }

        public bool Contains(Tuple<Visibility, ConnDataVM> item)
        {
            return myList.Contains(item);
        }

        public void CopyTo(Tuple<Visibility, ConnDataVM>[] array, int arrayIndex)
        {
            myList.CopyTo(array, arrayIndex);
        }

        public int Count { get => myList.Count;}

        public bool IsReadOnly { get => myList.IsReadOnly; }

        public bool Remove(Tuple<Visibility, ConnDataVM> item)
        {
            return myList.Remove(item);
        }

        public IEnumerator<Tuple<Visibility, ConnDataVM>> GetEnumerator()
        {
            return myList.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return myList.GetEnumerator();
        }
        #endregion Implementation of IList<Tuple<Visibility, ConnDataVM>>

        #region NotifyCollectionChanged

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        private void OnCollectionChanged(NotifyCollectionChangedEventArgs arg)
        {
            if (CollectionChanged != null) { CollectionChanged(this, arg); };
        }
        #endregion
    }

}
