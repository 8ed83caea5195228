using System;
using System.Windows.Controls;
using SyneLin.Controls.CartesianChart.Model;

namespace SyneLin.Controls.CartesianChart.PresentationStrategy
{
    /// <summary>
    /// Shows a chart model in chart controls: each view it gives draws the presenter's model and
    /// is drawn again when the model changes.
    /// </summary>
    public class RadChartViewPresenter
    {
        private CartesianChartModel myModel;
        private CartesianChartControl myViewport;

        public CartesianChartModel Model
        {
            get { return myModel; }
            set
            {
                myModel = value;
                ModelChanged?.Invoke();
            }
        }

        public event Action ModelChanged;

        public void CreateChart(CartesianChartModel model)
        {
            Model = model;
        }

        /// <summary>A new view of the chart; the title, when it gives one, stands for the model's.</summary>
        public CartesianChartControl GetView(Func<string> title) => new CartesianChartControl(this, title);

        /// <summary>The presenter's own view, the one written into pictures.</summary>
        public Control GetViewport() => myViewport ?? (myViewport = GetView(null));
    }
}
