/*
 * Ribbon tab for the project area that names its content and data views by string rather than by
 * type, shows project info, and adds a developer group only in developer user mode.
 */
using System;
using Telerik.Windows.Controls;
using SyneLin;

namespace PrideZa.Views.Ribbon
{
    /// <summary>
    ///  Interaction logic for ProjectTab.xaml
    /// </summary>
    public partial class ProjectTab : RadRibbonTab, IRibbonTab
    {
        /// <summary>
        /// Initializes a new instance of the ProjectTab class.
        /// </summary>
        public ProjectTab()
        {
            InitializeComponent();

            // Checked once at construction, so a later change of user mode does not add or remove
            // the group.
            if (SyneLin.WsBase.SharedAppData.IsAppUserMode(AppUserModeType.Developer))
            {
                Items.Add(new DeveGroup());
            }
        }

        public string ContentView
        {
            get { return "HomeContentView"; }
        }

        public Type ContentViewType
        {
            // No type is given here; only the ContentView name identifies this view.
            get { return null; }
        }

        public string DataView
        {
            get { return "ProjectDataView"; }
        }

        public Type DataViewType
        {
            get { return null; }
        }

        public bool IsProjectInfoVisible
        {
            get { return true; }
        }

        public string NavigatorView => null;

        public Type NavigatorViewType => null;
    }
}
