using CI.Common;
using CI.DataModel;
using CI.GraphicModel.Strategy.SegmentStrategy;
using Prism.Mvvm;

namespace GALVENO.GADrawingEntities
{
    /// <summary>
    /// Base class for DimensionLengthX and DimensionLengthY
    /// </summary>
    public abstract class DimensionLineBase : ElementBase
    {
        public DimensionLineBase()
        {
            Initialize();
        }

        /// <summary>
        /// Gets or sets the text height.
        /// </summary>
        /// <value>
        /// The height of the text.
        /// </value>
        public double TextHeight { get; set; }

        /// <summary>
        /// Gets or sets the dimension position.
        /// </summary>
        /// <value>
        /// The dimension position.
        /// </value>
        public double DimensionPosition { get; set; }

        /// <summary>
        /// Gets or sets the extension line offset.
        /// </summary>
        /// <value>
        /// The extension line offset.
        /// </value>
        public double ExtensionLineOffset { get; set; }

        /// <summary>
        /// Gets or sets the size of the arrow.
        /// </summary>
        /// <value>
        /// The size of the arrow.
        /// </value>
        public double ArrowSize { get; set; }

        /// <summary>
        /// The segment strategy each concrete dimension type supplies for drawing itself.
        /// </summary>
        public abstract SegmentStrategy TypeStrategy { get; }

        private void Initialize()
        {
            this.TextHeight = 0.075;
            this.DimensionPosition = 0.5;
            this.ExtensionLineOffset = 0.2;
            // Written as a float literal and widened to double, so the stored value is not exactly
            // 0.3.
            this.ArrowSize = 0.3f;
        }
    }
}
