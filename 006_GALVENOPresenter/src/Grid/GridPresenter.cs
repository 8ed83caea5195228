using GALVENO.GADrawingEntities;
using CI.Geometry3D;
using CI.GraphicModel;
using GALVENO.PresentationStrategy;

namespace GALVENO.Presenter.Grid
{
    using System.Collections.Generic;
    using System.Windows.Media;
    using CI.DataModel;
    using GALVENO.Presenter.Segment;
    using SegmentStrategies = CI.GraphicModel.Strategy.SegmentStrategy.SegmentStrategy;

    /// <summary>
    /// Presenter class for Grid.
    /// </summary>
    public class GridPresenter : IPresenter, IGridDrawStrategyData
    {
        /// <summary>
        /// Grid geometry.
        /// </summary>
        private GridBlock gridBlock;

        /// <summary>
        /// Initializes a new instance of the <see cref="GridPresenter"/> class.
        /// </summary>
        /// <param name="gridBlock">gridBlock.</param>  
        public GridPresenter(GridBlock gridBlock)
        {
            this.gridBlock = gridBlock;
        }

        /// <summary>
        /// Gets color of Grid.
        /// </summary>
        /// <value>
        /// The color.
        /// </value>
        public virtual Color Color
        {
            get { return this.gridBlock.GridColor; }
        }

        /// <summary>
        /// Gets type of Strategy.
        /// </summary>
        /// <value>
        /// The type of Strategy.
        /// </value>
        public virtual System.Enum TypeStrategy
        {
            // The strategy key is fixed and does not come from the grid block; PrepareDrawEntity
            // passes it to StrategyFactory.GetGridStrategy.
            get { return GridStrategy.GridStrategy; }
        }

        /// <summary>
        /// Gets fontfamilyname.
        /// </summary>
        /// <value>
        /// The font family name.
        /// </value>
        public string FontFamilyName
        {
            // Grid labels take their text from each grid line; these shared label members are
            // fixed placeholders.
            get { return string.Empty; }
        }

        /// <summary>
        /// Gets fontsize.
        /// </summary>
        /// <value>
        /// The size of the font.
        /// </value>
        public float FontSize
        {
            get { return 0; }
        }

        /// <summary>
        /// Gets label.
        /// </summary>
        /// <value>
        /// The label.
        /// </value>
        public string Label
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Gets a value indicating whether [fill label back ground].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [fill label back ground]; otherwise, <c>false</c>.
        /// </value>
        public bool FillLabelBackGround
        {
            get { return false; }
        }

        /// <summary>
        /// Gets the color of the label.
        /// </summary>
        /// <value>
        /// The color of the label.
        /// </value>
        public Color LabelColor
        {
            // Opaque black label text on an opaque mid-grey background, 125 of 255 in each
            // channel.
            get { return Color.FromArgb(255, 0, 0, 0); }
        }

        /// <summary>
        /// Gets the color of the label background.
        /// </summary>
        /// <value>
        /// The color of the label background.
        /// </value>
        public Color LabelBackgroundColor
        {
            get { return Color.FromArgb(255, 125, 125, 125); }
        }

        /// <summary>
        /// Gets the unique id.
        /// </summary>
        /// <value>
        /// The unique id.
        /// </value>
        public int UniqueID
        {
            // The identity is the object hash, so it changes with the presenter instance, not with
            // the grid block it wraps.
            get { return this.GetHashCode(); }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is selected.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is selected; otherwise, <c>false</c>.
        /// </value>
        public bool IsSelected
        {
            get { return false; }
        }

        /// <summary>
        /// Gets the pattern of the line.
        /// </summary>
        /// <value>
        /// The line pattern.
        /// </value>
        public virtual LinePattern LinePattern
        {
            get { return this.gridBlock.LineStyle; }
        }

        /// <summary>
        /// Gets the total number of grid line along X in Grid.
        /// </summary>
        /// <value>
        /// The grid line count x.
        /// </value>
        public int GridLineCountX
        {
            get { return this.gridBlock.GridLinesAlongX.Count; }
        }

        /// <summary>
        /// Gets the total number of grid line along Y in Grid.
        /// </summary>
        /// <value>
        /// The grid line count y.
        /// </value>
        public int GridLineCountY
        {
            get { return this.gridBlock.GridLinesAlongY.Count; }
        }

        /// <summary>
        /// Gets the size of the label.
        /// </summary>
        /// <value>
        /// The size of the label.
        /// </value>
        public double LabelSize
        {
            get { return this.gridBlock.LabelSize; }
        }

        /// <summary>
        /// Gets the label shift.
        /// </summary>
        /// <value>
        /// The label shift.
        /// </value>
        public double LabelShift
        {
            get { return this.gridBlock.LabelShift; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is show dimension.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is show dimension; otherwise, <c>false</c>.
        /// </value>
        public bool IsShowDimension
        {
            get { return this.gridBlock.IsShowDimension; }
        }

        /// <summary>
        /// Gets or sets the data element.
        /// </summary>
        /// <value>
        /// The data element.
        /// </value>
        public IModelItem DataElement
        {
            get { return this.gridBlock; }
            // Assigning a model item that is not a GridBlock sets the grid to null, and every
            // member that reads the grid then fails.
            set { this.gridBlock = value as GridBlock; }
        }

        /// <summary>
        /// Gets polyline along X at the passed index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="polyline">The grid polyline.</param>
        /// <returns>
        /// Type of the grid line.
        /// </returns>
        public GridLineType GetGridPolylineAlongX(int index, ref IPolyLine3D polyline)
        {
            // The index must lie in 0 to GridLineCountX minus 1; there is no range check, so the
            // list throws outside it.
            polyline = this.gridBlock.GridLinesAlongX[index].GridGeometry;
            return this.gridBlock.GridLinesAlongX[index].TypeOfGridLine;
        }

        /// <summary>
        /// Gets polyline along Y at the passed index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="polyline">The grid polyline.</param>
        /// <returns>
        /// Type of the grid line.
        /// </returns>
        public GridLineType GetGridPolylineAlongY(int index, ref IPolyLine3D polyline)
        {
            // The index must lie in 0 to GridLineCountY minus 1.
            polyline = this.gridBlock.GridLinesAlongY[index].GridGeometry;
            return this.gridBlock.GridLinesAlongY[index].TypeOfGridLine;
        }

        /// <summary>
        /// Gets the grid label at the passed index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="label">The label.</param>
        /// <returns>Position of the grid label.</returns>
        public LabelPosition GetGridLabelAlongX(int index, ref string label)
        {
            label = this.gridBlock.GridLinesAlongX[index].Label;
            return this.gridBlock.GridLinesAlongX[index].Position;
        }

        /// <summary>
        /// Gets the grid label at the passed index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="label">The label.</param>
        /// <returns>Position of the grid label.</returns>
        public LabelPosition GetGridLabelAlongY(int index, ref string label)
        {
            label = this.gridBlock.GridLinesAlongY[index].Label;
            return this.gridBlock.GridLinesAlongY[index].Position;
        }

        /// <summary>
        /// Gets the grid Line thickness at the passed index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>Line thickness along X.</returns>
        public float GetGridLineThicknessX(int index)
        {
            return this.gridBlock.GridLinesAlongX[index].LineThickness;
        }

        /// <summary>
        /// Gets the grid Line thickness at the passed index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>Line thickness along Y.</returns>
        public float GetGridLineThicknessY(int index)
        {
            return this.gridBlock.GridLinesAlongY[index].LineThickness;
        }

        /// <summary>
        /// Gets the grid Line color at the passed index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>Line color along X.</returns>
        public Color GetGridLineColorX(int index)
        {
            return this.gridBlock.GridLinesAlongX[index].GridLineColor;
        }

        /// <summary>
        /// Gets the grid Line color at the passed index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>Line color along Y.</returns>
        public Color GetGridLineColorY(int index)
        {
            return this.gridBlock.GridLinesAlongY[index].GridLineColor;
        }

        /// <summary>
        /// Prepares the draw element to be draw on screen.
        /// </summary>
        /// <returns>Draw element for grid.</returns>
        public IDrawEntity PrepareDrawEntity()
        {
            IDrawStrategy strategy = StrategyFactory.GetGridStrategy(this.TypeStrategy);
            // A null is returned when no strategy is registered for the key.
            if (strategy != null) return strategy.BuildDrawElement(this);
            return null;
        }

        /// <summary>
        /// Prepares the edges of the grid lines to be draw on screen.
        /// </summary>
        /// <returns>Draw elements for the grid edges.</returns>
        public IList<IDrawEntity> PrepareAssociatedDrawEntities()
        {
            IList<IDrawEntity> drawEntityList = new List<IDrawEntity>();

            // X edges are added before Y edges, so the list holds every X segment first.
            this.CreateGridEdge(drawEntityList, this.gridBlock.GridLinesAlongX);
            this.CreateGridEdge(drawEntityList, this.gridBlock.GridLinesAlongY);
            return drawEntityList;
        }

        /// <summary>
        /// Creates the grid edges.
        /// </summary>
        /// <param name="drawEntityList">The draw entity list.</param>
        /// <param name="gridLines">The grid lines.</param>
        private void CreateGridEdge(IList<IDrawEntity> drawEntityList, List<GridLine> gridLines)
        {
            foreach (GridLine gridLine in gridLines)
            {
                foreach (ISegment3D segment in gridLine.GridGeometry.Segments)
                {
                    // One edge is built per segment, so a grid line of three segments gives three
                    // draw entities.
                    Edge edge = new Edge(segment, this.gridBlock);
                    edge.Color = this.gridBlock.GridColor;
                    // Every edge uses the grid-wide colour and pattern; the per-line colour and
                    // thickness getters are not used here.
                    edge.LineStyle = this.LinePattern;
                    edge.TypeStrategy = this.TypeStrategy;

                    if (gridLine.TypeOfGridLine == GridLineType.Circle)
                    {
                        edge.IsCircle = true;
                    }

                    // A single segment strategy is used for every edge, not the grid strategy key;
                    // the factory result is used without a null check.
                    IDrawEntity drawEntity = StrategyFactory.GetSegmentStrategy(SegmentStrategies.SegmentStrategy).BuildDrawElement(edge);
                    if (drawEntity != null)
                    {
                        drawEntity.EntitySelectable = this.gridBlock.EntitySelectable;
                        // DataElement is set to the edge rather than the grid block, so each edge
                        // entity counts as a separate element in Scene3D duplicate checks.
                        drawEntity.DataElement = edge;
                        drawEntityList.Add(drawEntity);
                    }
                }
            }
        }
    }
}
