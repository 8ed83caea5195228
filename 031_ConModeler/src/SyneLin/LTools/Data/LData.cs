namespace SyneLin.LTools.Data
{
	/// <summary>
	/// The licence holder's data that the licence layer keeps under key 868 of CI.Common.DE
	/// while a licence is active. VersionManager names a project's version record after it.
	/// </summary>
	public class LData
	{
		/// <summary>Gets or sets the name of the licensed customer.</summary>
		public string CName { get; set; }
	}
}
