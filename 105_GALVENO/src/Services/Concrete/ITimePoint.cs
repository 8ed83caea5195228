namespace GALVENO.Services.Concrete
{
	/// <summary>
	/// One time of a member's time axis (creep and shrinkage analysis): its name and time, the age
	/// of the concrete, and what happens at it (a construction stage, a prestressing, the last
	/// construction stage).
	/// </summary>
	public interface ITimePoint
	{
		string Name { get; set; }

		/// <summary>Gets or sets the time (in system units, seconds).</summary>
		double Time { get; set; }

		string Description { get; set; }

		/// <summary>Gets or sets whether a construction stage (a part of the section) starts at this time.</summary>
		bool Stage { get; set; }

		/// <summary>Gets or sets the age of the concrete of the stage at this time.</summary>
		double Age { get; set; }

		/// <summary>Gets or sets whether the section is prestressed at this time.</summary>
		bool Prestressing { get; set; }

		/// <summary>Gets or sets whether this is the last construction stage (only one on an axis).</summary>
		bool LastConstructionStage { get; set; }

		/// <summary>Gets or sets whether the 2D rotation of the section is fixed from this time on.</summary>
		bool? Fix2DRotation { get; set; }
	}
}
