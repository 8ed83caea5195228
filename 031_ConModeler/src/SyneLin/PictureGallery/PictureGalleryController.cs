using SyneLin.PictureGallery.Model;
using SyneLin.Templates;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Xml.Linq;

namespace SyneLin.PictureGallery
{
	/// <inheritdoc cref="IPictureGalleryController"/>
	/// <remarks>
	/// The pictures are kept in the folder "Gallery" of the project folder, each beside its entry
	/// in the folder's index "Gallery.xml" (the item as <see cref="IPictureGalleryItem.ToXmlString"/>
	/// writes it, with its tags and category), so that a later controller of the same project finds them.
	/// </remarks>
	public class PictureGalleryController : IPictureGalleryController
	{
		private const string IndexFileName = "Gallery.xml";

		private readonly Dictionary<Guid, List<IGalleryItemPresenter>> presenters = new Dictionary<Guid, List<IGalleryItemPresenter>>();
		private readonly IPictureGalleryFactory factory = new PictureGalleryFactory();
		private readonly List<Entry> entries = new List<Entry>();
		private string galleryDirectory;

		/// <inheritdoc/>
		public void SetProjectRootDirectory(string directory)
		{
			galleryDirectory = Path.Combine(directory, "Gallery");
			entries.Clear();
			string index = Path.Combine(galleryDirectory, IndexFileName);
			if (File.Exists(index))
				entries.AddRange(XElement.Load(index).Elements("Picture").Select(ReadEntry));
		}

		/// <inheritdoc/>
		public void RegisterPresenter(IGalleryItemPresenter presenter)
		{
			RegisterMultiPresenter(presenter.RegistrationID, new[] { presenter });
		}

		/// <inheritdoc/>
		public void RegisterMultiPresenter(Guid registrationID, IList<IGalleryItemPresenter> presenters)
		{
			this.presenters[registrationID] = presenters.ToList();
		}

		/// <inheritdoc/>
		public IList<IGalleryItemPresenter> GetPresenter(Guid registrationID)
		{
			return presenters.TryGetValue(registrationID, out var list) ? list : new List<IGalleryItemPresenter>();
		}

		/// <inheritdoc/>
		public IPictureGalleryFactory GetFactory()
		{
			return factory;
		}

		/// <inheritdoc/>
		public void ShowGalleryDialog(IList<Tuple<string, ITemplateRequest>> filters, Window owner)
		{
			var tabs = new TabControl();
			foreach (var filter in filters)
			{
				var list = new ListBox();
				foreach (IPictureGalleryItem item in GetGalleryItems(filter.Item2))
				{
					var picture = new StackPanel();
					picture.Children.Add(new Image { Width = 160, Source = new BitmapImage(new Uri(Path.Combine(galleryDirectory, item.FileName))) });
					picture.Children.Add(new TextBlock { Text = item.Name });
					list.Items.Add(picture);
				}
				tabs.Items.Add(new TabItem { Header = filter.Item1, Content = list });
			}
			new Window { Owner = owner, Title = "Gallery", Width = 600, Height = 450, Content = tabs }.ShowDialog();
		}

		/// <inheritdoc/>
		/// <remarks>The request is a query of tags joined by " AND " (a <see cref="TemplateFileManagerUI.SimpleStringRequest"/>); an empty one picks every picture.</remarks>
		public IList<IPictureGalleryItem> GetGalleryItems(ITemplateRequest request)
		{
			string[] terms = (request?.ToString() ?? string.Empty).Split(new[] { " AND " }, StringSplitOptions.RemoveEmptyEntries)
				.Select(t => t.Trim()).Where(t => t.Length > 0 && t != "*").ToArray();
			return entries.Where(e => terms.All(t => e.Tags.Contains(t, StringComparer.OrdinalIgnoreCase))).Select(e => e.Item).ToList();
		}

		/// <inheritdoc/>
		public void RemoveGalleryItems(IEnumerable<IPictureGalleryItem> items)
		{
			foreach (IPictureGalleryItem item in items.ToList())
			{
				entries.RemoveAll(e => e.Item == item);
				string file = Path.Combine(galleryDirectory, item.FileName ?? string.Empty);
				if (item.FileName != null && File.Exists(file))
					File.Delete(file);
			}
			Save();
		}

		/// <inheritdoc/>
		public void AddPictureIntoGallery(Window owner, string pictureFilePath, IPictureGalleryItem item, IList<string> tags, Guid categoryId = default(Guid))
		{
			Directory.CreateDirectory(galleryDirectory);
			item.FileName = Guid.NewGuid().ToString("N") + Path.GetExtension(pictureFilePath);
			File.Copy(pictureFilePath, Path.Combine(galleryDirectory, item.FileName));
			entries.Add(new Entry { Item = item, Tags = tags.ToList(), CategoryId = categoryId });
			Save();
		}

		private void Save()
		{
			Directory.CreateDirectory(galleryDirectory);
			new XElement("Gallery", entries.Select(e => new XElement("Picture",
				new XAttribute("Tags", string.Join(";", e.Tags)),
				new XAttribute("CategoryId", e.CategoryId),
				XElement.Parse(e.Item.ToXmlString())))).Save(Path.Combine(galleryDirectory, IndexFileName));
		}

		private Entry ReadEntry(XElement picture)
		{
			XElement element = picture.Element("PictureGalleryItem");
			IPictureGalleryItem item = factory.CreateItem();
			item.Name = (string)element.Attribute("Name");
			item.FileName = (string)element.Attribute("FileName");
			item.ThumbnailFileName = (string)element.Attribute("ThumbnailFileName");
			item.PresenterID = Guid.Parse((string)element.Attribute("PresenterID"));
			foreach (XElement setup in element.Elements("Setup"))
			{
				string valueType = (string)setup.Attribute("ValueType");
				item.Setup.Add(new SetupItem { Key = (string)setup.Attribute("Key"), ValueType = valueType, Value = ReadValue((string)setup.Attribute("Value"), Type.GetType(valueType ?? string.Empty)) });
			}
			return new Entry
			{
				Item = item,
				Tags = ((string)picture.Attribute("Tags")).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).ToList(),
				CategoryId = Guid.Parse((string)picture.Attribute("CategoryId")),
			};
		}

		private static object ReadValue(string text, Type type)
		{
			if (type == null || type == typeof(string))
				return text;
			return type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		}

		private class Entry
		{
			public IPictureGalleryItem Item;
			public List<string> Tags;
			public Guid CategoryId;
		}
	}
}
