namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The creep or shrinkage of a section over one time interval: the base of the creep
	/// (<see cref="ResCreep"/>) and shrinkage (<see cref="ResShrinkage"/>) results, which the
	/// explanation tables tell apart.
	/// </summary>
	public abstract class ResCreepAndShrinkageOneTimeInterval : IResCreepAndShrinkageOneTimeInterval
	{
		/// <summary>Gets or sets whether the coefficient was worked out from the section and time (not entered).</summary>
		public bool Automatic { get; set; }

		/// <summary>Gets or sets the interval's number, by which the window's graph picks it.</summary>
		public int Id { get; set; }
	}
}
