namespace GALVENO.ConcServicePresentation.Presenters
{
	/// <summary>
	/// One row of the linear elastic stress tables of a member: where along which member, in which
	/// combination, the internal forces there and the extreme stress they give.
	/// </summary>
	public class LinearElasticStressVM
	{
		/// <summary>Name of the member.</summary>
		public string Member { get; set; }

		/// <summary>Position along the member.</summary>
		public double Dx { get; set; }

		/// <summary>Name of the combination.</summary>
		public string Combination { get; set; }

		/// <summary>What the combination holds, listed once per combination under the table.</summary>
		public string Description { get; set; }

		public double N { get; set; }

		public double My { get; set; }

		public double Mz { get; set; }

		/// <summary>The extreme stress at the position.</summary>
		public double Stress { get; set; }

		/// <summary>Which extreme of the section the stress is found at.</summary>
		public string PointType { get; set; }
	}
}
