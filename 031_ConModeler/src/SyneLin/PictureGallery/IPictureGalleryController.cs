using SyneLin.PictureGallery.Model;
using SyneLin.Templates;
using System;
using System.Collections.Generic;
using System.Windows;

namespace SyneLin.PictureGallery
{
	/// <summary>
	/// The picture gallery of a project: it keeps the presenters that draw its pictures, creates its
	/// items and takes new pictures in.
	/// </summary>
	public interface IPictureGalleryController
	{
		/// <summary>
		/// Sets the project folder the gallery keeps its pictures in.
		/// </summary>
		void SetProjectRootDirectory(string directory);

		/// <summary>
		/// Registers a presenter under its registration id.
		/// </summary>
		void RegisterPresenter(IGalleryItemPresenter presenter);

		/// <summary>
		/// Registers several presenters under one registration id.
		/// </summary>
		void RegisterMultiPresenter(Guid registrationID, IList<IGalleryItemPresenter> presenters);

		/// <summary>
		/// Gets the presenters registered under the id; empty when there are none.
		/// </summary>
		IList<IGalleryItemPresenter> GetPresenter(Guid registrationID);

		/// <summary>
		/// Gets the factory of the gallery's items.
		/// </summary>
		IPictureGalleryFactory GetFactory();

		/// <summary>
		/// Shows the gallery; each filter is a name and the request that picks its pictures.
		/// </summary>
		void ShowGalleryDialog(IList<Tuple<string, ITemplateRequest>> filters, Window owner);

		/// <summary>
		/// Gets the pictures the request picks.
		/// </summary>
		IList<IPictureGalleryItem> GetGalleryItems(ITemplateRequest request);

		/// <summary>
		/// Removes the pictures from the gallery.
		/// </summary>
		void RemoveGalleryItems(IEnumerable<IPictureGalleryItem> items);

		/// <summary>
		/// Takes the picture file with its item and tags into the gallery.
		/// </summary>
		/// <param name="owner">The window the gallery's dialogs belong to.</param>
		/// <param name="pictureFilePath">The picture; the gallery copies it, so the caller may delete it afterwards.</param>
		/// <param name="item">The item that describes the picture.</param>
		/// <param name="tags">The tags the picture is found by.</param>
		/// <param name="categoryId">The category the picture goes to; empty for the gallery's own choice.</param>
		void AddPictureIntoGallery(Window owner, string pictureFilePath, IPictureGalleryItem item, IList<string> tags, Guid categoryId = default(Guid));
	}
}
