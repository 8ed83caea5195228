namespace SyneLin.PictureGallery.Model
{
	/// <summary>
	/// One setting of a gallery picture: its key, its value and the name of the value's type.
	/// </summary>
	public class SetupItem
	{
		/// <summary>
		/// Gets or sets the key, such as "DrawingSetup.DisplayLoad".
		/// </summary>
		public string Key { get; set; }

		/// <summary>
		/// Gets or sets the value.
		/// </summary>
		public object Value { get; set; }

		/// <summary>
		/// Gets or sets the full name of the value's type.
		/// </summary>
		public string ValueType { get; set; }
	}
}
