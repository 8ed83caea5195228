/*
 * Builds a tab strip with one tab per beam span from a list of IBeamDataEc2. Each DataContext
 * change rebuilds the tabs, and each tab hosts a new BeamDataEc2Control bound to one list item and
 * given this control's RcsModeler.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.Concrete.Ec2;
using GALVENO.UI.Common;
using ModelItemChangedEventHandler = GALVENO.UI.Common.ModelItemChangedEventHandler;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
    /// <summary>
    ///     Interaction logic for BeamDataListEc2Control.xaml
    /// </summary>
    public partial class BeamDataListEc2Control
    {
        public BeamDataListEc2Control()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        /// <summary>
        /// This is read only when tabs are built, so it must be set before DataContext is; later
        /// changes do not reach existing tabs.
        /// </summary>
        public IRcsModeler RcsModeler { get; set; }

        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as BeamDataListEc2Control).SetChildrenBinding();
        }

        private void SetChildrenBinding()
        {
            // A DataContext that is not such a list leaves the current tabs in place, because the
            // method returns before clearing.
            if (DataContext == null || !(DataContext is IList<IBeamDataEc2>))
            {
                return;
            }
            this.beamData.Items.Clear();
            // Headers are numbered from 1; three spans give the Span resource text followed by "
            // 1", " 2" and " 3".
            int count = 1;
            foreach (IBeamDataEc2 beamData in (DataContext as IList<IBeamDataEc2>))
            {
                // An empty path with Source set makes the tab's DataContext the span object
                // itself, which the hosted control inherits.
                var binding = new Binding(""){Source = beamData};
                var tabItem = new TabItem
                {
                    Header = Properties.Resources.Span + " " + count++,
                    Content = new BeamDataEc2Control(){RcsModeler = RcsModeler}
                };
                tabItem.SetBinding(DataContextProperty, binding);
                this.beamData.Items.Add(tabItem);
            }
        }
    }
}
