using GALVENO.StructModel.Loading;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// A support along a line of the DR 2D model: the edge line it lies on, the direction it acts
    /// in, and which of its fixities are set (the support itself, the slide in X, the moment).
    /// </summary>
    public class LineSupport2D : Support2D
    {
        /// <summary>Gets or sets the line the support lies on.</summary>
        public MemberPart1D Line { get; set; }

        /// <summary>Gets or sets the direction the support acts in.</summary>
        public LoadDirection Direction { get; set; }

        /// <summary>Gets or sets whether the support holds the edge.</summary>
        public bool IsSupport { get; set; }

        /// <summary>Gets or sets whether the support holds the edge in X.</summary>
        public bool IsSX { get; set; }

        /// <summary>Gets or sets whether the support holds the moment about Y.</summary>
        public bool IsMHY { get; set; }

        /// <summary>Gets the direction the support acts in.</summary>
        public LoadDirection GetDirection()
        {
            return Direction;
        }
    }
}
