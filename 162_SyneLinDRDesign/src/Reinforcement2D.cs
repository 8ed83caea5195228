namespace SyneLin.DRDesign
{
    /// <summary>
    /// Reinforcement bars of one diameter laid along a polyline in a DR 2D model.
    /// </summary>
    public class Reinforcement2D : MemberPart1D, IReinforcement2D
    {
        /// <summary>Gets or sets the diameter of one bar.</summary>
        public double Diameter { get; set; }

        /// <summary>Gets or sets the number of bars laid side by side along the line.</summary>
        public int Number { get; set; } = 1;

        /// <summary>Gets the cross-sectional area of all the bars.</summary>
        public double Area => Number * System.Math.PI * Diameter * Diameter / 4.0;
    }
}
