using GALVENO.GADrawingEntities;
using CI.DataModel;
using CI.GraphicModel.Strategy.SegmentStrategy;
using System.Windows.Media;
using System.Collections.Generic;
using CI.GraphicModel;
using GALVENO.PresentationStrategy;
using System;

namespace GALVENO.Presenter.Segment
{
    /// <summary>
    /// Abstract class for dimension presenter.
    /// </summary>
    public abstract class DimensionPresenterBase : IPresenter, IDimensionDrawStrategyData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DimensionPresenterBase"/> class.
        /// </summary>
        /// <param name="dimensionLineBase">dimension line.</param>
        public DimensionPresenterBase(DimensionLineBase dimensionLineBase)
        {
            this.DimensionLine = dimensionLineBase;
        }

        /// <summary>
        /// Gets color of Dimension.
        /// </summary>
        /// <value>
        /// The color.
        /// </value>
        public virtual Color Color
        {
            // Dimensions are always drawn in opaque black, whatever the dimension line holds.
            get { return System.Windows.Media.Color.FromRgb(0, 0, 0); }
        }

        /// <summary>
        /// Gets type of Strategy.
        /// </summary>
        /// <value>
        /// The type of Strategy.
        /// </value>
        public Enum TypeStrategy
        {
            // Unlike the grid presenter, the strategy key comes from the wrapped dimension line,
            // so each line picks its own segment strategy.
            get { return this.DimensionLine.TypeStrategy; }
        }

        /// <summary>
        /// Gets fontfamilyname.
        /// </summary>
        /// <value>
        /// The font family name.
        /// </value>
        public string FontFamilyName
        {
            // Fixed placeholders, not taken from the dimension line; text size comes from
            // TextHeight instead.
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
            // The identity is the object hash, so it is tied to this presenter instance.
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
        /// Gets the height of the text.
        /// </summary>
        /// <value>
        /// The height of the text.
        /// </value>
        public double TextHeight
        {
            get { return this.DimensionLine.TextHeight; }
        }

        /// <summary>
        /// Gets the dimension offset.
        /// </summary>
        /// <value>
        /// The dimension offset.
        /// </value>
        public double DimensionOffset
        {
            // The value comes from DimensionPosition on the line.
            get { return this.DimensionLine.DimensionPosition; }
        }

        /// <summary>
        /// Gets the extension line offset.
        /// </summary>
        /// <value>
        /// The extension line offset.
        /// </value>
        public double ExtensionLineOffset
        {
            get { return this.DimensionLine.ExtensionLineOffset; }
        }

        /// <summary>
        /// Gets or sets the data element.
        /// </summary>
        /// <value>
        /// The data element.
        /// </value>
        public IModelItem DataElement
        {
            get { return this.DimensionLine; }
            // A model item that is not a DimensionLineBase sets the line to null, and every member
            // that reads the line then throws.
            set { this.DimensionLine = value as DimensionLineBase; }
        }

        /// <summary>
        /// Gets or sets the dimension line.
        /// </summary>
        /// <value>
        /// The dimension line.
        /// </value>
        protected DimensionLineBase DimensionLine { get; set; }

        /// <summary>
        /// Prepares the draw element to be draw on screen.
        /// </summary>
        /// <returns>Draw element for dimension.</returns>
        public IDrawEntity PrepareDrawEntity()
        {
            // A null is returned when no strategy is registered for the line's key.
            IDrawStrategy strategy = StrategyFactory.GetSegmentStrategy(this.TypeStrategy);
            if (strategy != null) return strategy.BuildDrawElement(this);
            return null;
        }

        /// <summary>
        /// Prepares the extra elements apart from the dimension line for drawing.
        /// </summary>
        /// <returns>Extra draw entity list.</returns>
        public IList<IDrawEntity> PrepareAssociatedDrawEntities()
        {
            // A dimension has no associated entities; a new empty list is returned each time.
            return new List<IDrawEntity>();
        }


    }
}
