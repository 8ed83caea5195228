namespace SyneLin.WsBase.Controls
{
	/// <summary>
	/// What the common preferences accept.
	/// </summary>
	public static class WsAppPreferences
	{
		/// <summary>
		/// The pictures a customer's logo can be read from, as an open-file dialog's patterns.
		/// </summary>
		public const string SupportedImageFormats = "*.png;*.jpg;*.jpeg;*.bmp;*.gif";
	}
}
