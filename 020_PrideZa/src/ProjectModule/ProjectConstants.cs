namespace ProjectModule
{
	/// <summary>
	/// The names a project keeps its factories under (020's ConnectionReducer2 asks the project's
	/// factories container for its default material factory).
	/// </summary>
	public static class ProjectConstants
	{
		public const string DEFAULTTCPMATERIALFACTORY = "DefaultTcpMaterialFactory";
	}
}
