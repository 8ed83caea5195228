using SyneLin.PictureGallery.Model;

namespace SyneLin.PictureGallery
{
	/// <summary>
	/// Creates the items of the gallery.
	/// </summary>
	public interface IPictureGalleryFactory
	{
		/// <summary>
		/// Creates an empty picture.
		/// </summary>
		IPictureGalleryItem CreateItem();

		/// <summary>
		/// Creates an empty top category.
		/// </summary>
		IPictureGalleryItem CreateRootCategory();
	}
}
