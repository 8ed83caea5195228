namespace StructuralModelTools
{
	/// <summary>
	/// A thickness of the MCT import's plates (a SLAB-D row): the thicknesses at the plate's two
	/// sides and at its edge, in metres.
	/// </summary>
	public class MidasThickness
	{
		/// <summary>The thickness at the first side.</summary>
		public double ThicknessLeft { get; set; }

		/// <summary>The thickness at the second side.</summary>
		public double ThicknessRight { get; set; }

		/// <summary>The thickness at the edge.</summary>
		public double ThicknessBorder { get; set; }

		/// <summary>The thickness at the first side (<see cref="ThicknessLeft"/>).</summary>
		public double t_i
		{
			get { return this.ThicknessLeft; }
		}

		/// <summary>The thickness at the second side (<see cref="ThicknessRight"/>).</summary>
		public double t_j
		{
			get { return this.ThicknessRight; }
		}
	}
}
