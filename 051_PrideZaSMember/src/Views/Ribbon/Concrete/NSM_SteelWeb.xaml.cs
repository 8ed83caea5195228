/*
 * Code-behind for the ribbon groups, the open-project view and the report tab, each of which loads
 * its markup through InitializeComponent in its constructor. Most groups do nothing beyond that.
 * OpenProjectView also takes its view model from the service locator and sorts its project list.
 * ReportTab implements IRibbonTab, so it names the views it shows and the panels it wants hidden.
 */
using System;
using System.ComponentModel;
using CommonServiceLocator;
using PrideZa.SMember.ViewModels;
using PrideZa.SMember.Views.Report;

namespace PrideZa.SMember.Views.Ribbon.Concrete
{
    public partial class ConcreteInternalForcesGroup : Telerik.Windows.Controls.RadRibbonGroup, System.Windows.Markup.IComponentConnector
    {
        public ConcreteInternalForcesGroup()
        {
            InitializeComponent();
        }
    }
}

namespace PrideZa.SMember.Views.Ribbon.Concrete
{
    public partial class ConcreteResultSettingsGroup : Telerik.Windows.Controls.RadRibbonGroup, System.Windows.Markup.IComponentConnector
    {
        public ConcreteResultSettingsGroup()
        {
            InitializeComponent();
        }
    }
}

namespace PrideZa.SMember.Views.Ribbon.Concrete
{
    public partial class ConcreteLabelsGroup : Telerik.Windows.Controls.RadRibbonGroup, System.Windows.Markup.IComponentConnector
    {
        public ConcreteLabelsGroup()
        {
            InitializeComponent();
        }
    }
}

namespace PrideZa.SMember.Views.Ribbon.Concrete
{
    public partial class CodeCheckGroup : Telerik.Windows.Controls.RadRibbonGroup, System.Windows.Markup.IComponentConnector
    {
        public CodeCheckGroup()
        {
            InitializeComponent();
        }
    }

    public partial class CodeCheckResultsGroup : Telerik.Windows.Controls.RadRibbonGroup, System.Windows.Markup.IComponentConnector
    {
        public CodeCheckResultsGroup()
        {
            InitializeComponent();
        }
    }

    public partial class ConcreteAnalysisGroup : Telerik.Windows.Controls.RadRibbonGroup, System.Windows.Markup.IComponentConnector
    {
        public ConcreteAnalysisGroup()
        {
            InitializeComponent();
        }
    }

    public partial class ConcreteGmnaAnalysisGroup : Telerik.Windows.Controls.RadRibbonGroup, System.Windows.Markup.IComponentConnector
    {
        public ConcreteGmnaAnalysisGroup()
        {
            InitializeComponent();
        }
    }

    public partial class StructuralModelGroup : Telerik.Windows.Controls.RadRibbonGroup, System.Windows.Markup.IComponentConnector
    {
        public StructuralModelGroup()
        {
            InitializeComponent();
        }
    }
}

namespace PrideZa.SMember.Views.Ribbon
{
    public partial class OpenProjectView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
    {
        public OpenProjectView()
        {
            // InitializeComponent has to run first because projectsView is a named element created
            // from the markup, and the field is still null until the markup is loaded.
            InitializeComponent();
            // The view model comes from ServiceLocator.Current, so the locator must be set up
            // before this view is built; otherwise resolving the view model fails and the
            // constructor throws.
            DataContext = ServiceLocator.Current.GetInstance<OpenProjectViewModel>();
            // ProjectComparer.Compare is wrapped in a Comparison<object> delegate, so the comparer
            // receives the SortKey values untyped; Descending puts the values it ranks highest
            // first.
            projectsView.SortItems("SortKey", new Comparison<object>(new ProjectComparer().Compare), ListSortDirection.Descending);
        }
    }
}

namespace PrideZa.SMember.Views.Ribbon
{
    public partial class ReportTab : Telerik.Windows.Controls.RadRibbonTab, IRibbonTab, System.Windows.Markup.IComponentConnector
    {
        public ReportTab()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ContentViewType and DataViewType are set once when the tab is created and never change
        /// afterwards.
        /// </summary>
        public Type ContentViewType { get; } = typeof(ReportContentView);

        public Type DataViewType { get; } = typeof(ReportDataView);

        /// <summary>
        /// ContentView and DataView are the bare type names, so they follow the two types above;
        /// ContentView, for example, gives "ReportContentView" without a namespace.
        /// </summary>
        public string ContentView => ContentViewType.Name;

        public string DataView => DataViewType.Name;

        /// <summary>
        /// This flag and the two that follow are fixed at false for the report tab and do not
        /// depend on any state.
        /// </summary>
        public bool IsModelItemsVisible => false;

        public bool IsProjectInfoVisible => false;

        public bool IsResultsColorSpectrumVisible => false;
    }
}

namespace PrideZa.SMember.Views.Ribbon
{
    public partial class ReportViewGroup : Telerik.Windows.Controls.RadRibbonGroup, System.Windows.Markup.IComponentConnector
    {
        public ReportViewGroup()
        {
            InitializeComponent();
        }
    }
}

namespace PrideZa.SMember.Views.Ribbon
{
    public partial class ResultsGroup : Telerik.Windows.Controls.RadRibbonGroup, System.Windows.Markup.IComponentConnector
    {
        public ResultsGroup()
        {
            InitializeComponent();
        }
    }
}

namespace PrideZa.SMember.Views.Ribbon
{
    public partial class ResultsSettingsGroup : Telerik.Windows.Controls.RadRibbonGroup, System.Windows.Markup.IComponentConnector
    {
        public ResultsSettingsGroup()
        {
            InitializeComponent();
        }
    }
}

namespace PrideZa.SMember.Views.Ribbon
{
    public partial class RunAnalysisGroup : Telerik.Windows.Controls.RadRibbonGroup, System.Windows.Markup.IComponentConnector
    {
        public RunAnalysisGroup()
        {
            InitializeComponent();
        }
    }
}

namespace PrideZa.SMember.Views.Ribbon
{
    public partial class StrainCheckResultGroup : Telerik.Windows.Controls.RadRibbonGroup, System.Windows.Markup.IComponentConnector
    {
        public StrainCheckResultGroup()
        {
            InitializeComponent();
        }
    }
}

namespace PrideZa.SMember.Views.Ribbon.Concrete
{
    public partial class ConcreteRunAnalysisGroup : Telerik.Windows.Controls.RadRibbonGroup, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Like the other groups, this constructor only loads the markup; any behaviour of the
        /// group comes from that markup.
        /// </summary>
        public ConcreteRunAnalysisGroup()
        {
            InitializeComponent();
        }
    }
}
