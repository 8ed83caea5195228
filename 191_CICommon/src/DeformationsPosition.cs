namespace CI.Common
{
	/// <summary>
	/// The deformations at a position along a member.
	/// </summary>
	public class DeformationsPosition
	{
		public DeformationsPosition(Deformations deformations, double position)
		{
			this.Deformations = deformations;
			this.Position = position;
		}

		public double Position { get; set; }

		public Deformations Deformations { get; set; }
	}
}
