using System;

namespace SyneLin.DRDesign
{
	/// <summary>
	/// Parts of the data to be cleared.
	/// </summary>
	[Flags]
	public enum ClearAction
	{
		/// <summary>
		/// Nothing is cleared.
		/// </summary>
		None = 0,
		/// <summary>
		/// Nonlinear data.
		/// </summary>
		Nonlinear = 1,
		/// <summary>
		/// Linear data.
		/// </summary>
		Linear = 2,
		/// <summary>
		/// Topology data.
		/// </summary>
		Topology = 4,
		/// <summary>
		/// Area data.
		/// </summary>
		Area = 8,
		/// <summary>
		/// Topology nonlinear data.
		/// </summary>
		TopoNonlinear = 16,
		/// <summary>
		/// All data.
		/// </summary>
		All = 31
	}

	/// <summary>
	/// Version of nonconformities.
	/// </summary>
	public enum NonconformityVersion
	{
		/// <summary>
		/// First version.
		/// </summary>
		First = -1,
		/// <summary>
		/// Current version.
		/// </summary>
		Current = 0
	}
}
