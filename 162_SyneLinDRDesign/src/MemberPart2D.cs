using CI.Geometry2D;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// Member part whose geometry is a 2D region (a wall or a plate seen in its plane) of a given
    /// thickness.
    /// </summary>
    public class MemberPart2D : MemberPart
    {
        /// <summary>Gets or sets the region of the part: its outline and openings.</summary>
        public IRegion2D Geometry { get; set; }

        /// <summary>Gets or sets the thickness of the part, perpendicular to its plane.</summary>
        public double Thickness { get; set; }

        /// <summary>Gets or sets whether the checks are evaluated on this part.</summary>
        public bool IsChecked { get; set; } = true;
    }
}
