/*
 * Builds the view models behind the report paragraph choices of the DRD editor. The public factory
 * method maps each paragraph id to a header and, where there is one, a two-way binding from the
 * paragraph's check box to a property on the editor's MainEditorVM. It returns null for paragraphs
 * the current model state should hide. The project-items paragraph gets its children from
 * ProjectItemsFilter, a bindable list that rebuilds itself whenever the bound report range or
 * project list changes.
 */
using SyneLin.WsBasicTypes.Report;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using SyneLin.Controls.Report;
using DRDModeler.PlugIn;
using System.Windows.Controls;
using System.Windows.Data;
using System;
using SyneLin.Controls;
using Telerik.Windows.Controls;
using SyneLin.WsBase;
using SyneLin.WsCommon;
using SyneLin.DRDesignPresenter;
using SyneLin.ReportCreation;

namespace DRDModeler.DRDPlugIn
{
	public partial class ReportTypeGroup : RadRibbonGroup
	{
		/// <summary>
		/// Loads the ribbon group's XAML-defined content, which the generated half of this partial
		/// class supplies.
		/// </summary>
		public ReportTypeGroup()
		{
            InitializeComponent();
		}
	}

	class DRDReportParagraphVMFactory : SyneLin.Controls.Report.IReportParagraphVMFactory
	{
		public DRDReportParagraphVMFactory()
		{
		}

		/// <summary>
		/// Returns null in two cases: when dataContext is not a MainEditorVM, and when
		/// HideParagraph rules the id out. Callers must treat null as a paragraph to omit.
		/// </summary>
		public ReportParagraphVM CreateReportParagraphVM(SyneLin.WsBasicTypes.Report.ReportParagraph paragraph, object dataContext)
		{
			MainEditorVM mainEditorVM = dataContext as MainEditorVM;
			if (mainEditorVM == null)
				return null;

			if (HideParagraph(paragraph.Id, mainEditorVM))
				return null;

			switch (paragraph.Id)
			{
				// Each case passes the name of a property on dataContext for the check box
				// binding. A null name gives a header-only paragraph with no check box.
				case "r0005": return 
                        CreateReportParagraphVM(Properties.Resources.PrintGeneralModel, "cboxPrefPrintGeneralModel", paragraph, dataContext);
				case "r0010": return 
                        CreateReportParagraphVM(Properties.Resources.PrintExtendedCode, "cboxPrefPrintExtendedCode", paragraph, dataContext);
				case "r0015": return 
                        CreateReportParagraphVM(Properties.Resources.PrintCalculationModel, "cboxPrefPrintCalculectioseModel", paragraph, dataContext);
				case "r0030": return 
                        CreateReportParagraphVM(Properties.Resources.PrintPicture, "prefPrintPicture", paragraph, dataContext);
				case "r0040": return 
                        CreateReportParagraphVM(Properties.Resources.PrintParamsInBrief, "prPrintParamsInBrief", paragraph, dataContext);
				case "r0050": return 
                        CreateReportParagraphVM(Properties.Resources.PrintPictureVectors, "cboxPrintPictureVectors", paragraph, dataContext);
				case "r0055": return 
                        CreateReportParagraphVM(Properties.Resources.PreviewInPdfReport, "previewInPdfReport", paragraph, dataContext);
				case "r0100": return 
                        CreateReportParagraphVM(Properties.Resources.ReportSettings, null, paragraph, dataContext);
				case "r0092": return 
                        CreateReportParagraphVM(Properties.Resources.ProjectForReport, "cbProjectForReport", paragraph, dataContext);
				// Only this paragraph carries children, a live ProjectItemsFilter bound to the
				// same dataContext.
				case "r0092Extensive": return 
                        CreateReportParagraphVM(Properties.Resources.ProjectItemsForReport, null, paragraph, dataContext, CreateChildren(dataContext));
                default:
					break;
			}
			// Any unmatched id still gets an unbound paragraph with a fixed placeholder header, so
			// no id is dropped at this point.
			var reportParagraphVM = new ReportParagraphVM();
			reportParagraphVM.Header = "AutoCreate";
			reportParagraphVM.Id = paragraph.Id;
			return reportParagraphVM;
		}

		/// <summary>
		/// The checks are independent and any match hides the paragraph. r0100 can be hidden either
		/// by a non-detailed report or by non-local storage.
		/// </summary>
		private bool HideParagraph(string paragraphId, MainEditorVM mainEditorVM)
		{
			if ((paragraphId == "r0015") ||
				(paragraphId == "r0030") ||
				(paragraphId == "r0050") ||
				(paragraphId == "r0100"))
				if (!mainEditorVM.DRDModel.ReportSetup.IsDetailed)
					return true;

			// Hidden when the project list holds zero or one item. A null Items collection leaves
			// the paragraph visible.
			if (paragraphId == "r0010")
				if ((mainEditorVM.ProjectItemsList.Items != null) && 
					(mainEditorVM.ProjectItemsList.Items.Count <= 1))
					return true;

			if (paragraphId == "r0100")
				if (mainEditorVM.DRDModel.Project.Storage.IsNotLocal)
					return true;

			// Hidden when there is no library, no collection, or an empty collection of cross
			// sections.
			if (paragraphId == "r0030")
				if ((mainEditorVM.CssLibrary) == null ||
					(mainEditorVM.CssLibrary.CrossSections == null) ||
						!mainEditorVM.CssLibrary.CrossSections.Any())
					return true;

			return false;
		}

		/// <summary>
		/// Gives the id of either kind of element shown in the paragraph tree. A child tuple's id
		/// is "r0092" followed by its model's Id, so a model whose Id prints as 7 yields "r00927".
		/// Anything else gives null.
		/// </summary>
		public string RetrieveParagraphID(object paragraph)
		{
			if (paragraph is ReportParagraphVM)
				return (paragraph as ReportParagraphVM).Id;

			var tuple = paragraph as Tuple<Visibility, MainDataVM>;
			if (tuple != null)
				return "r0092" + tuple.Item2.Id.ToString();

			return null;
		}

		/// <summary>
		/// The binding path resolves against dataContext and runs two-way, so toggling IsChecked
		/// writes straight back to that property. Without a property name the check box is
		/// collapsed instead.
		/// </summary>
		ReportParagraphVM CreateReportParagraphVM(string header, string propertyName, ReportParagraph paragraph, object dataContext, object children = null)
		{
			var result = new ReportParagraphVM();
			result.Header = header;
			result.Id = paragraph.Id;
			var ret = result;
			if (propertyName != null)
			{
				var bind = new Binding(propertyName);
				bind.Source = dataContext;
				bind.Mode = BindingMode.TwoWay;
				BindingOperations.SetBinding(ret, ReportParagraphVM.IsCheckedProperty, bind);
			}
			else
			{
				ret.CheckBoxVisibility = Visibility.Collapsed;
			}
			ret.Children = children;
			return ret;
		}

		/// <summary>
		/// The returned list stays live through its two one-way bindings. ReportRange is bound
		/// first, and if its value equals the currentModel default no callback fires. The
		/// DataSource binding then triggers the first build.
		/// </summary>
		IList<Tuple<Visibility, MainDataVM>> CreateChildren(object dataContext)
		{
			var result = new ProjectItemsFilter();
			var bind = new Binding("DRDModel.SelectionItems");
			bind.Source = dataContext;
			bind.Mode = BindingMode.OneWay;
			BindingOperations.SetBinding(result, ProjectItemsFilter.ReportRangeProperty, bind);
			var bind2 = new Binding("ProjectItemsList");
			bind2.Source = dataContext;
			bind2.Mode = BindingMode.OneWay;
			BindingOperations.SetBinding(result, ProjectItemsFilter.DataSourceProperty, bind2);
			return result;
		}
	}

    /// <summary>
    /// Derives from DependencyObject so that its two properties can be binding targets. It exposes
    /// the filtered result through IList and raises CollectionChanged on every rebuild.
    /// </summary>
    public class ProjectItemsFilter : DependencyObject, IList<Tuple<Visibility, MainDataVM>>, INotifyCollectionChanged
    {
        public ProjectItemsFilter()
        {
        }

        public static readonly DependencyProperty DataSourceProperty =
            DependencyProperty.Register("DataSource", typeof(object), typeof(ProjectItemsFilter),
                new PropertyMetadata(null, new PropertyChangedCallback(OnDataSourceChanged)));

        public static readonly DependencyProperty ReportRangeProperty =
            DependencyProperty.Register("ReportRange", typeof(ReportSetupData.eReportRange), typeof(ProjectItemsFilter),
                new PropertyMetadata(ReportSetupData.eReportRange.currentModel, new PropertyChangedCallback(OnReportRangeChanged)));

        public ReportSetupData.eReportRange ReportRange
        {
            get { return (ReportSetupData.eReportRange)GetValue(ReportRangeProperty); }
            set { SetValue(ReportRangeProperty, value); }
        }

        public object DataSource
        {
            get { return GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }

        /// <summary>
        /// Both change callbacks rebuild the whole list rather than patching it.
        /// </summary>
        private static void OnDataSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ProjectItemsFilter).CreateFilteredList();
        }

        private static void OnReportRangeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ProjectItemsFilter).CreateFilteredList();
        }

        /// <summary>
        /// Does nothing unless DataSource is a DiViewModelList&lt;MainDataVM&gt;, so an earlier
        /// list stays in place until such a source arrives.
        /// </summary>
        void CreateFilteredList()
        {
            if (DataSource is DiViewModelList<MainDataVM>)
			{
                var solution = DataSource as DiViewModelList<MainDataVM>;

                // Clears before refilling. A range value that no case matches therefore leaves an
                // empty list, and Reset is still raised.
                myList.Clear();
				IList<MainDataVM> models = solution.Items;
				var range = ReportRange;
				switch (range)
				{
					case ReportSetupData.eReportRange.currentModel:
						for (int i = 0, iCount = models.Count; i < iCount; i++)
						{
                            // currentModel and allModels both list every model in source order.
                            // Item1 is Visible only for allModels.
                            myList.Add(new Tuple<Visibility, MainDataVM>(Visibility.Collapsed, models[i]));
						}
						break;
					case ReportSetupData.eReportRange.allModels:
						for (int i = 0, iCount = models.Count; i < iCount; i++)
						{
							myList.Add(new Tuple<Visibility, MainDataVM>(Visibility.Visible, models[i]));
						}
						break;
					case ReportSetupData.eReportRange.activeModel:
                        // activeModel lists just the source's selected item, with Item1 Collapsed.
                        myList.Add(new Tuple<Visibility, MainDataVM>(Visibility.Collapsed, solution.SelectedItem));
						break;
				}
				// A single Reset after the rebuild tells bound views to re-read the whole list
				// instead of tracking each Add.
				OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
			}
        }

		#region IList
		/// <summary>
		/// These IList members forward to myList. Only CreateFilteredList raises CollectionChanged,
		/// so changes made through them reach no listener.
		/// </summary>
		public int IndexOf(Tuple<Visibility, MainDataVM> item)
		{
            return myList.IndexOf(item);
        }

        public void Insert(int index, Tuple<Visibility, MainDataVM> item)
        {
            myList.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            myList.RemoveAt(index);
        }

        public Tuple<Visibility, MainDataVM> this[int index]
        {
            get
            {
                return myList[index];
            }
            set
            {
                myList[index] = value;
            }
        }

        public void Add(Tuple<Visibility, MainDataVM> item)
        {
            myList.Add(item);
        }

        public void Clear()
        {
            myList.Clear();
        }

        public bool Contains(Tuple<Visibility, MainDataVM> item)
        {
            return myList.Contains(item);
        }

        public void CopyTo(Tuple<Visibility, MainDataVM>[] array, int arrayIndex)
        {
            myList.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return myList.Count; }
        }

        public bool IsReadOnly
        {
            get { return myList.IsReadOnly; }
        }

        public bool Remove(Tuple<Visibility, MainDataVM> item)
        {
            return myList.Remove(item);
        }

        public IEnumerator<Tuple<Visibility, MainDataVM>> GetEnumerator()
        {
            return myList.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return ((System.Collections.IEnumerable)myList).GetEnumerator();
        }

		/// <summary>
		/// Holds the current filtered result. CreateFilteredList replaces its contents in place, so
		/// the instance handed out never changes.
		/// </summary>
		IList<Tuple<Visibility, MainDataVM>> myList = new List<Tuple<Visibility, MainDataVM>>();
		#endregion

		#region INotifyCollectionChanged

		public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// The null check lets a rebuild run before any view has subscribed.
        /// </summary>
        private void OnCollectionChanged(NotifyCollectionChangedEventArgs arg)
        {
            if (CollectionChanged != null)
                CollectionChanged(this, arg);
        }
        #endregion
    }

}
