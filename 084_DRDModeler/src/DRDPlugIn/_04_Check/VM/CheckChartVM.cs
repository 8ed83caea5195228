/*
 * Shows a result chart for a point picked in a 2D drawing. The constructor subscribes to the
 * presenter's chart-coordinate event. Each event queries the check results for that point, scaled
 * from millimetres to metres, builds a chart view from the returned data and publishes it through
 * ChartControl and IsChartInitialized. Collapsing clears both properties and the member-selection
 * flag on the connection context, and each property setter raises PropertyChanged for binding.
 */
using CI.ControlLibraryWpf.WpfPresenterScene2D;
using CI.Geometry2D;
using DRDModeler.DRDPlugIn._04_Check.Model;
using DRDModeler.DRDPlugIn.Service;
using SyneLin.Common.PlugIn;
using SyneLin.Controls.CartesianChart;
using SyneLin.Controls.CartesianChart.Model;
using SyneLin.Controls.CartesianChart.PresentationStrategy;
using SyneLin.DRDesignPresenter.Graph;
using PrideZa.Diagnostics;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace DRDModeler.DRDPlugIn._04_Check.VM
{
    public class CheckChartVM : INotifyPropertyChanged
    {
        private CartesianChartControl chartControl;
        private bool isChartInitialized;
        private Drawing2DControl drawingControl;
        private DRDResultsProvider resultsProvider;
        public CheckChartVM(Drawing2DControl drawingControl, DRDResultsProvider resultsProvider)
        {
            this.drawingControl = drawingControl;
            this.resultsProvider = resultsProvider;
            this.IsChartInitialized = false;
            this.CollapseChartCommand = new Prism.Commands.DelegateCommand(this.OnCollapseChart);

            Wpf2DPresenter wpfPresenter = this.drawingControl.WpfPresenter.Presenter2D;
            wpfPresenter.ChartCoordinatesChanged += this.OnChartCoordinatesChanged;
        }
        /// <summary>
        /// A single static logger shared by all instances, under the "drd.check" category.
        /// </summary>
        private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("drd.check", LoggerCreationOptions.Default);

        public CartesianChartControl ChartControl
        {
            get => this.chartControl;
            set
            {
                this.chartControl = value;
                this.OnPropertyChanged("ChartControl");
            }
        }

        public bool IsChartInitialized
        {
            get => this.isChartInitialized;
            set
            {
                this.isChartInitialized = value;
                this.OnPropertyChanged("IsChartInitialized");
            }
        }

        public ICommand CollapseChartCommand { get; private set; }

        public void OnCollapseChart()
        {
            // ChartControl is cleared before IsChartInitialized is reset, so each raises its own
            // PropertyChanged in that order.
            this.ChartControl = null;
            this.IsChartInitialized = false;
            this.resultsProvider.CheckVM.CalculatedResults.MyConnectionContext.IsMemberSelected = false;
        }
        private void OnChartCoordinatesChanged(Point point)
        {
            try
            {
                // mm to m - 8.4.2015; remark 5992539
                ResultChartData chartData = this.resultsProvider.CheckVM.GetResultsForPoint(point.X / 1000, point.Y / 1000);

                // When no data is found, the previous ChartControl stays in place and only
                // IsChartInitialized is reset to false.
                if (chartData == null)
                {
                    ideaLogger.LogInformation("No results for this location.");
                    this.IsChartInitialized = false;
                    return;
                }

                // A new presenter and model are built for every event, and only the resulting view
                // is kept.
                var chart = new RadChartViewPresenter();
                var charkModel = new CartesianChartModel(chartData);
                chart.Model = charkModel;
                this.ChartControl = chart.GetView(null);
                ideaLogger.LogInformation("Results for this location were found.");
                this.IsChartInitialized = true;
            }
            catch (Exception e)
            {
                // Any failure in the lookup or in building the chart resets the flag, logs the
                // error and shows the message in a modal box titled after the main window; the
                // exception is not rethrown.
                this.IsChartInitialized = false;

                ideaLogger.LogError("OnChartCoordinatesChanged(Exception e)", e);
                MessageBoxResult result = MessageBox.Show(e.Message, Application.Current.MainWindow.Title, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            // The handler is copied to a local so that a subscriber removed between the null check
            // and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
