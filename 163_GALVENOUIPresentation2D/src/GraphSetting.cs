using CI.GiCL2D;
using CI.SceneDrw2D;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace GALVENO.UI.Presentation2D
{
    /// <summary>
    /// Settings for graph
    /// </summary>
    public class GraphSetting
    {
        /// <summary>
        /// VectAxis
        /// </summary>
        public Point VectAxis;

        /// <summary>
        /// ConvertorX
        /// </summary>
        public IValueConverter ConvertorX;

        /// <summary>
        /// ConvertorY
        /// </summary>
        public IValueConverter ConvertorY;

        /// <summary>
        /// ConvertorZ
        /// </summary>
        public IValueConverter ConvertorZ;

        /// <summary>
        /// pointAxisZ
        /// </summary>
        public double pointAxisZ;

        /// <summary>
        /// ScaleDraw
        /// </summary>
        public Point ScaleDraw;

        /// <summary>
        /// DepictAxisX
        /// </summary>
        public string DepictAxisX;

        /// <summary>
        /// DepictAxisY
        /// </summary>
        public string DepictAxisY;

        /// <summary>
        /// DepictAxisZ
        /// </summary>
        public string DepictAxisZ;

        /// <summary>
        /// FontDepictAxisY
        /// </summary>
        public Scene2D.FontPattern FontDepictAxisY;

        /// <summary>
        /// FontDepictAxisZ
        /// </summary>
        public Scene2D.FontPattern FontDepictAxisZ;

        /// <summary>
        /// ScaleGrid
        /// </summary>
        public Point2D ScaleGrid;

        /// <summary>
        /// AxisId
        /// </summary>
        public int[] AxisId;

        /// <summary>
        /// PresentAxis
        /// </summary>
        public bool PresentAxis;

        /// <summary>
        /// CheckResult
        /// </summary>
        public bool CheckResult;

        /// <summary>
        /// DepictPointGraphX
        /// </summary>
        public string DepictPointGraphX;

        /// <summary>
        /// DepictPointGraphY
        /// </summary>
        public string DepictPointGraphY;

        /// <summary>
        /// DepictPointGraphZ
        /// </summary>
        public string DepictPointGraphZ;

        /// <summary>
        /// DepictZValueInGraphPoint
        /// </summary>
        public bool DepictZValueInGraphPoint;

        /// <summary>
        /// GraphSetting
        /// </summary>
        public GraphSetting()
        {
            // Axis vector and drawing scale default to 1 in both directions, and the grid scale to
            // a default Point2D.
            VectAxis = new Point(1.0D, 1.0D);
            ScaleDraw = new Point(1.0D, 1.0D);
            ScaleGrid = new Point2D();
            PresentAxis = true;
            CheckResult = true;
            DepictZValueInGraphPoint = true;
            // New settings start with all arrows and line labels off, every graph item shown,
            // black point labels and no graph name.
            this.CalledFromDocument = false;
            this.ArrowDiagramLeft = this.ArrowDiagramRight = false;
            this.ArrowDiagram2Left = this.ArrowDiagram2Right = false;
            // Each new instance starts with every graph item present; callers narrow this by
            // replacing the value.
            this.GraphItems = GraphPresentationItems.AllItems;
            this.LabelGraphLine = false;
            this.LabelPointsUseGraphColor = false;
            this.JoinLabelPoint = false;
            this.PresentAndLabelFdFu = true;
            // The point label colour applies unless the graph-colour option for labels is set.
            DepictPointColor = Colors.Black;
            GraphName = null;
        }

        /// <summary>
        /// PointAxisZ
        /// </summary>
        public double PointAxisZ
        { get; set; }

        /// <summary>
        /// CalledFromDocument
        /// </summary>
        public bool CalledFromDocument
        { get; set; }

        /// <summary>
        /// Left shape for begin of the line
        /// </summary>
        public bool ArrowDiagramLeft
        { get; set; }

        /// <summary>
        /// Right shape for end of the line
        /// </summary>
        public bool ArrowDiagramRight
        { get; set; }

        /// <summary>
        /// Left shape for begin of the second line
        /// </summary>
        public bool ArrowDiagram2Left
        { get; set; }

        /// <summary>
        /// Right shape for end of the second line
        /// </summary>
        public bool ArrowDiagram2Right
        { get; set; }

        /// <summary>
        /// GraphItems
        /// </summary>
        public GraphPresentationItems GraphItems
        { get; set; }

        /// <summary>
        /// PresentAndLabelFdFu
        /// </summary>
        public bool PresentAndLabelFdFu
        { get; set; }

        /// <summary>
        /// LabelGraphLine
        /// </summary>
        public bool LabelGraphLine
        { get; set; }

        /// <summary>
        /// LabelPointsUseGraphColor
        /// </summary>
        public bool LabelPointsUseGraphColor
        { get; set; }

        /// <summary>
        /// JoinLabelPoint
        /// </summary>
        public bool JoinLabelPoint
        { get; set; }

        /// <summary>
        /// DepictPointColor
        /// </summary>
        public Color DepictPointColor
        { get; set; }

        /// <summary>
        /// GraphName
        /// </summary>
        public string GraphName
        { get; set; }
    }
}
