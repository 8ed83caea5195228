using SyneLin.PictureGallery.Model;
using System;
using System.IO;

namespace SyneLin.PictureGallery
{
	/// <summary>
	/// Draws the gallery's pictures of one kind; the gallery finds it by its registration id, which
	/// each of its pictures keeps as <see cref="IPictureGalleryItem.PresenterID"/>.
	/// </summary>
	public interface IGalleryItemPresenter
	{
		/// <summary>
		/// Gets the unique identification of the presenter.
		/// </summary>
		Guid RegistrationID { get; }

		/// <summary>
		/// Draws the picture the template describes into the file.
		/// </summary>
		/// <returns>True when the picture was drawn.</returns>
		bool CreatePicture(string pictureFileName, IPictureGalleryItem template, string watermark = null, double scale = 1.0, object dataContext = null);

		/// <summary>
		/// Draws the picture the template describes into the stream.
		/// </summary>
		/// <returns>True when the picture was drawn.</returns>
		bool CreatePicture(Stream pictureStream, IPictureGalleryItem template, string watermark = null, double scale = 1.0, object dataContext = null);
	}
}
