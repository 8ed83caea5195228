namespace GALVENO.StartupApp
{
	/// <summary>
	/// Values the start-up windows share with their markup.
	/// </summary>
	internal static class Constants
	{
		/// <summary>
		/// The hyperlink parameter of the About window's activation link: it copies the window's texts
		/// (for a licence request) instead of opening an address.
		/// </summary>
		public const string ActivationClick = "ActivationClick";
	}
}
