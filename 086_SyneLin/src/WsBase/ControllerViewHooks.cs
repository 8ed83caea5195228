using System.Collections.Generic;
using System.Windows.Controls;
using System.Linq;
using Prism.Regions;
using SyneLin.Common;
using SyneLin.WsBase.Controls;
using SyneLin.WsBase.ReportPlugIn;

namespace SyneLin.WsBase
{
    /// <summary>
    /// The main region controller's hooks that hand on the program's WPF parts: the data pane's
    /// control, the ribbon's groups of the UI status and the report plug-in's licence state. They
    /// stand in a class of no type parameters, the controllers' root, because a generic class's
    /// table of virtual members whose signatures name WPF types can't be set up on Mono.
    /// </summary>
    public abstract class ControllerViewHooks
    {
        // Kept as object: a field of a WPF type can't be laid out on Mono.
        private object myListRibbonGroups;

        /// <summary>The ribbon's groups of the current UI status, as the program gave them.</summary>
        public IEnumerable<Control> ListRibbonGroups => (IEnumerable<Control>)myListRibbonGroups;

        /// <summary>The control that shows the project's data; a program without one has none.</summary>
        protected virtual Control CreateDataControl()
        {
            return null;
        }

        /// <summary>The ribbon's groups are rebuilt for the status; the program adds its own.</summary>
        protected virtual void OnRegenerateListRibbonGroups(IList<Control> _newList)
        {
        }

        /// <summary>The report plug-in takes what the licence allows; the program sets it.</summary>
        protected virtual void SetIsStudentIsTrial(ReportPlugIn<ReportEditorVM> reporteditor)
        {
        }

        /// <summary>Rebuilds the ribbon's groups for the UI status.</summary>
        protected void RegenerateRibbonGroups()
        {
            var list = new List<Control>();
            OnRegenerateListRibbonGroups(list);
            myListRibbonGroups = list;
        }

        /// <summary>The program's data control goes into the shell's data region, once.</summary>
        protected void ShowDataControl(IRegionManager regionManager)
        {
            if (!regionManager.Regions.ContainsRegionWithName(RegionNames.DataRegion))
                return;
            var region = regionManager.Regions[RegionNames.DataRegion];
            if (region.Views.Any())
                return;
            var control = CreateDataControl();
            if (control != null)
                region.Add(control);
        }

        /// <summary>The report plug-in is given the project's report and the licence's state.</summary>
        protected void SetReportPlugIn(IReportPlugIn plugIn, IReportProvider provider)
        {
            if (provider != null)
                plugIn.ListProviders = new List<IReportProvider> { provider };
            var reporteditor = plugIn as ReportPlugIn<ReportEditorVM>;
            if (reporteditor != null)
                SetIsStudentIsTrial(reporteditor);
        }
    }
}
