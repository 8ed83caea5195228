/*
 * Shows a ribbon tab for the active plug-in. Each activation event renames the tab and hooks the
 * plug-in's ribbon-group event, and each deactivation event unhooks it and hides the tab. When the
 * plug-in publishes its controls, the tab swaps in its group boxes, builds a reduce order and
 * selects itself in the enclosing ribbon.
 */
using Fluent;
using SyneLin.Common.PlugIn;
using Prism.Events;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Collections.Generic;
using Unity;

namespace SyneLin.Common.PlugIns
{
    public class PluginRibbonTab : RibbonTabItem
    {
        public PluginRibbonTab(IUnityContainer container)
        {
            // The tab starts hidden with no header and becomes visible only after an activated
            // plug-in publishes at least one ribbon group box.
            this.Header = string.Empty;
            this.Visibility = Visibility.Collapsed;
            var es = container.Resolve<IEventAggregator>();
            es.GetEvent<WsPluginEvent>().Subscribe(OnWsPluginChange);
        }

        #region Event PluginTabChanged

        public delegate void PluginTabChangedHandler(object sender, bool isActive);


        public event PluginTabChangedHandler PluginTabChanged;

        /// <summary>
        /// PluginTabChanged listeners are told before the header or handlers change; states other
        /// than Activated and Deactivated are ignored.
        /// </summary>
        public void OnWsPluginChange(WsPluginEventArg arg)
        {
            if (arg.State == WsPluginEventArg.PluginState.Activated)
            {
                if (this.PluginTabChanged != null)
                {
                    this.PluginTabChanged(this, true);
                }
                var pl = arg.Plugin;
                this.Header = pl.Name;
                pl.OnVisibleRibbonGroup += Pl_OnVisibleRibbonGroup;
            }
            else if (arg.State == WsPluginEventArg.PluginState.Deactivated)
            {
                if (this.PluginTabChanged != null)
                {
                    this.PluginTabChanged(this, false);
                }
                var pl = arg.Plugin;
                pl.OnVisibleRibbonGroup -= Pl_OnVisibleRibbonGroup;
                this.Visibility = Visibility.Collapsed;
            }
        }

        #endregion


        void Pl_OnVisibleRibbonGroup(IPlugIn sender, IEnumerable<System.Windows.Controls.Control> groups)
        {

            // The groups are copied to a list first, because removing items from the collection
            // while enumerating it would throw.
            var gr = this.Groups.ToList();
            this.ReduceOrder = string.Empty;
            foreach (var x in gr)
            {
                this.Groups.Remove(x);
            }
            List<string> reduceOrdList = new List<string>();
            int iG = 0;
            if (groups != null)
            {
                foreach (var x in groups)
                {
                    if (x is Fluent.RibbonGroupBox)
                    {
                        // Group boxes are named PluginGroup0, PluginGroup1 and so on, in input
                        // order; other controls are skipped and use no index.
                        x.Uid = "PluginGroup" + iG;
                        x.Name = x.Uid;
                        // Each name is listed three times, so two groups give the reduce order
                        // PluginGroup0,PluginGroup0,PluginGroup0,PluginGroup1,PluginGroup1,PluginGroup1.
                        for (int i = 0; i < 3; i++)
                        {
                            reduceOrdList.Add(x.Name);
                        }
                        this.Groups.Add((Fluent.RibbonGroupBox)x);
                        iG++;
                    }
                }
            }
            if (iG>0)
            {
                this.Visibility = Visibility.Visible;
                var reduce = String.Join(",", reduceOrdList);
                this.ReduceOrder = reduce;
                DependencyObject parent = this;
                Fluent.Ribbon ribbon = null;
                // Climbs the visual tree to the first Ribbon; if none is found, the tab stays
                // visible but is not selected.
                while (parent != null)
                {
                    parent = VisualTreeHelper.GetParent(parent);
                    if (parent is Fluent.Ribbon)
                    {
                        ribbon = parent as Fluent.Ribbon;
                        parent = null;
                    }
                }
                if (ribbon == null)
                    return;
                ribbon.SelectedTabItem = this;
            }
            else
                this.Visibility = Visibility.Collapsed;
        }
    }
}
