namespace GALVENO.StartupApp
{
    using System.Windows.Controls;
    using CI.ProjectData.Events;
    using CI.ServicesCommon.Data;
    using CI.ServicesCommon.Events;
    using GALVENO.ServicesPresentation.ViewModelEvents;
    using Prism.Events;

    /// <summary>
    /// Interaction logic for MainStatusBar.xaml.
    /// </summary>
    public partial class MainStatusBar : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MainStatusBar"/> class.
        /// </summary>
        /// <param name="eventAggregator">Event aggregator parameter.</param>
        public MainStatusBar(IEventAggregator eventAggregator)
        {
            // The event aggregator is accepted but not used here, so this control neither
            // subscribes to nor publishes any events.
            this.InitializeComponent();
        }
    }
}
