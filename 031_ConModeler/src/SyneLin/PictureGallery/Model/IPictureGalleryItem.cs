using System;
using System.Collections.Generic;

namespace SyneLin.PictureGallery.Model
{
	/// <summary>
	/// A picture of the gallery, or a category of pictures: its files, the presenter that draws it
	/// and the settings the presenter draws it with.
	/// </summary>
	public interface IPictureGalleryItem
	{
		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		string Name { get; set; }

		/// <summary>
		/// Gets or sets the file name of the picture.
		/// </summary>
		string FileName { get; set; }

		/// <summary>
		/// Gets or sets the file name of the picture's thumbnail.
		/// </summary>
		string ThumbnailFileName { get; set; }

		/// <summary>
		/// Gets or sets the registration id of the presenter that draws the picture.
		/// </summary>
		Guid PresenterID { get; set; }

		/// <summary>
		/// Gets or sets the data the picture is drawn from.
		/// </summary>
		object DataSource { get; set; }

		/// <summary>
		/// Gets the settings of the picture.
		/// </summary>
		List<SetupItem> Setup { get; }

		/// <summary>
		/// Gets the settings of the picture (the same list as <see cref="Setup"/>).
		/// </summary>
		List<SetupItem> SetupItems { get; }

		/// <summary>
		/// Adds a setting; its type is taken from the value.
		/// </summary>
		void AddSetup(string key, object value);

		/// <summary>
		/// Gets the item and its settings as XML text.
		/// </summary>
		string ToXmlString();
	}
}
