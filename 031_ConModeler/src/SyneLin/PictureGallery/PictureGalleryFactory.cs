using SyneLin.PictureGallery.Model;

namespace SyneLin.PictureGallery
{
	/// <inheritdoc cref="IPictureGalleryFactory"/>
	public class PictureGalleryFactory : IPictureGalleryFactory
	{
		/// <inheritdoc/>
		public IPictureGalleryItem CreateItem()
		{
			return new PictureGalleryItem();
		}

		/// <inheritdoc/>
		public IPictureGalleryItem CreateRootCategory()
		{
			return new PictureGalleryItem();
		}
	}
}
