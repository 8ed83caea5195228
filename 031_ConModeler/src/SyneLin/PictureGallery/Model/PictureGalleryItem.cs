using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace SyneLin.PictureGallery.Model
{
	/// <inheritdoc cref="IPictureGalleryItem"/>
	public class PictureGalleryItem : IPictureGalleryItem
	{
		/// <summary>
		/// Initializes a new item with no settings.
		/// </summary>
		public PictureGalleryItem()
		{
			Setup = new List<SetupItem>();
		}

		/// <inheritdoc/>
		public string Name { get; set; }

		/// <inheritdoc/>
		public string FileName { get; set; }

		/// <inheritdoc/>
		public string ThumbnailFileName { get; set; }

		/// <inheritdoc/>
		public Guid PresenterID { get; set; }

		/// <inheritdoc/>
		public object DataSource { get; set; }

		/// <inheritdoc/>
		public List<SetupItem> Setup { get; private set; }

		/// <inheritdoc/>
		public List<SetupItem> SetupItems => Setup;

		/// <inheritdoc/>
		public void AddSetup(string key, object value)
		{
			Setup.Add(new SetupItem() { Key = key, Value = value, ValueType = value?.GetType().ToString() });
		}

		/// <inheritdoc/>
		public string ToXmlString()
		{
			var element = new XElement("PictureGalleryItem",
				new XAttribute("Name", Name ?? string.Empty),
				new XAttribute("FileName", FileName ?? string.Empty),
				new XAttribute("ThumbnailFileName", ThumbnailFileName ?? string.Empty),
				new XAttribute("PresenterID", PresenterID),
				Setup.Select(s => new XElement("Setup",
					new XAttribute("Key", s.Key ?? string.Empty),
					new XAttribute("ValueType", s.ValueType ?? string.Empty),
					new XAttribute("Value", s.Value ?? string.Empty))));
			return element.ToString(SaveOptions.DisableFormatting);
		}
	}
}
