namespace SyneLin.WsLibCssService
{
	/// <summary>
	/// A plate's cross-section as a library command stores it: its thickness [m]. Made by
	/// <see cref="SimpleCssFactory.Plate_T"/> from a thickness in millimetres.
	/// </summary>
	public class PlateMprlData
	{
		/// <summary>
		/// The id under which a library item keeps its plate thickness when no other id is given.
		/// </summary>
		public enum Property
		{
			IdMprl = 151,
		}

		/// <summary>Gets or sets the thickness [m].</summary>
		public double Thickness { get; set; }

		/// <summary>The MPRL table the thickness was picked in.</summary>
		public System.Guid GUID { get; set; }

		/// <summary>The picked element's name in that table.</summary>
		public string Version { get; set; }
	}
}
