namespace SyneLin.TeklaLink
{
	/// <summary>
	/// Different strategies of export between Tekla and CB
	/// </summary>
	public abstract class ExportStrategy
	{
		/// <summary>
		/// For IxvolixProject
		/// </summary>
		public abstract bool Export();
	}
}
