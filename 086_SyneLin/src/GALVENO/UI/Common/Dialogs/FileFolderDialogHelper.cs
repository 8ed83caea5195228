namespace GALVENO.UI.Common.Dialogs
{
	/// <summary>
	/// The file type filters that the file dialogs of the programs offer.
	/// </summary>
	public static class FileFolderDialogHelper
	{
		/// <summary>
		/// Zip archives.
		/// </summary>
		public const string ZipFilter = "Zip archive (*.zip)|*.zip";

		/// <summary>
		/// XML files.
		/// </summary>
		public const string XmlFilter = "XML file (*.xml)|*.xml";

		/// <summary>
		/// Excel workbooks.
		/// </summary>
		public const string XlsxFilter = "Excel workbook (*.xlsx)|*.xlsx";

		/// <summary>
		/// RAM Structural System models.
		/// </summary>
		public const string RamFilter = "RAM Structural System model (*.rss)|*.rss";
	}
}
