namespace PrideZa.ViewModels
{
	/// <summary>
	/// Whether the programs an importer reads from are in use on this computer.
	/// </summary>
	internal static class UserActivityState
	{
		internal enum ActivityState
		{
			NotActive,
			Active,
		}

		/// <summary>
		/// RFEM is active when the registry names an installed version of it.
		/// </summary>
		public static ActivityState RfemState => ProcessHelper.DetectInstaledVersionRFEM() == ProcessHelper.RfemVersion.none ? ActivityState.NotActive : ActivityState.Active;
	}
}
