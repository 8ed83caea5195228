namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// What a dangerous-combination search looks for: the result components whose governing
	/// combinations it finds, and how it runs.
	/// </summary>
	public interface IDangerousCombiSetup
	{
		/// <summary>
		/// Adds a result component to look for; one added twice counts once.
		/// </summary>
		void Add(DangerousItem item);

		/// <summary>
		/// True where the combinations are worked out for the construction stages too.
		/// </summary>
		bool CalcCombiForStage { get; set; }

		/// <summary>
		/// True where the search shows its progress.
		/// </summary>
		bool CreateProgress { get; set; }
	}
}
