namespace GALVENO.Results
{
	/// <summary>
	/// A tendon's stress at a position along one of the members it runs in.
	/// </summary>
	public class TendonStressPoint
	{
		public TendonStressPoint(int memberId, double positon, double stress)
		{
			this.MemberId = memberId;
			this.Positon = positon;
			this.Stress = stress;
		}

		public int MemberId { get; }

		/// <summary>The position along the member, from its start.</summary>
		public double Positon { get; }

		public double Stress { get; }
	}
}
