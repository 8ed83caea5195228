/*
 * Supplies tooltip text for a 2D scene by looking up check results at the cursor position through
 * a task view model. The cursor coordinates are divided by 1000 before the lookup, and the
 * result's Type converter formats both the value and its label. CheckVM must be assigned before
 * any result can appear; until then, and whenever no result is found, a fixed message is returned.
 */
namespace DRDModeler.DRDPlugIn.Service
{
    using CI.SceneDrw2D;
    using DRDModeler.View;
    using SyneLin.DRDesignPresenter.Graph;
    using System.Threading;
    using System.Windows;

    public class DRDResultsProvider : IToolTipProvider
    {
        public TaskCheckVM CheckVM;

        #region IToolTipProvider Members

        public DRDResultsProvider()
        {
            
        }
        public bool ToolTipOnClick
        {
            get { return true; }
        }

        public string GetToolTip(object sceneItemTag, Point cursorPosition)
        {
            if (null != this.CheckVM)
            {
                var ResultTooltipData = this.CheckVM.GetResultsForGraph(cursorPosition.X / 1000, cursorPosition.Y / 1000);
                if (ResultTooltipData != null)
                {
                    object typetext = ResultTooltipData.Type.Convert(1.0, typeof(string), "→", null);
                    object Point = ResultTooltipData.Type.Convert(FramePropertyProvider.GetResultItemValue(ResultTooltipData.OuputTableItem), typeof(double), null, Thread.CurrentThread.CurrentCulture);

                    string value = string.Format("{0}, {1}", Point, typetext);
                    if (string.IsNullOrEmpty(ResultTooltipData.RclName))
                    {
                        return value;
                    }
                    else
                    {
                        // When a result name is present it goes first, giving "name, value,
                        // label".
                        return string.Format("{0}, {1}", ResultTooltipData.RclName, value);
                    }
                }
            }
            return string.Format("Result not show", sceneItemTag, cursorPosition.X, cursorPosition.Y);
        }
        #endregion
    }
}
