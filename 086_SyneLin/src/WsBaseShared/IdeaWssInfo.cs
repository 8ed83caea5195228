namespace SyneLin.WsBaseShared
{
	/// <summary>
	/// The programs' folders under the suite's application data.
	/// </summary>
	public static class IdeaWssInfo
	{
		/// <summary>The DRD modeler's folder.</summary>
		public const string IdeaDRDesignerSubDir = "DRDesigner";
	}
}
