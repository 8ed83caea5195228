namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>One looped bar (link) of a layer of the section's shear reinforcement.</summary>
	public class OneLoopedBar : IOneLoopedBar
	{
		public OneLoopedBar(double diameter)
		{
			this.Diameter = diameter;
		}

		public double Diameter { get; }

		/// <summary>Gets the share of the bar's area taken (a whole bar).</summary>
		public double AreaCoeff { get; } = 1.0;
	}
}
