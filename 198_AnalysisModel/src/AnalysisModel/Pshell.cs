namespace AnalysisModel
{
	/// <summary>
	/// The property of shell elements: their thickness and materials.
	/// </summary>
	public class Pshell
	{
		public int Id { get; set; }

		public double Thickness { get; set; }

		/// <summary>
		/// Gets or sets the id of the membrane material.
		/// </summary>
		public int Material { get; set; }

		/// <summary>
		/// Gets or sets the ids of the materials of the top and bottom faces.
		/// </summary>
		public int MatTop { get; set; }

		public int MatBot { get; set; }

		/// <summary>
		/// Gets or sets the bending stiffness as a ratio of the membrane's.
		/// </summary>
		public double BendingStiffnessRatio { get; set; }
	}
}
