using System.Configuration;
using System.Reflection;
using System.Xml.Linq;

namespace CI.Common
{
	/// <summary>
	/// A section of the presentation settings kept in a user settings store: the values of the
	/// section's properties that have a setting of the same name are copied from and to the store.
	/// </summary>
	public class SettingsDataBase : NotifyPropertyChangedImpl, ISettingsData
	{
		/// <summary>Gets or sets the user settings store of this section.</summary>
		protected ApplicationSettingsBase Settings { get; set; }

		/// <inheritdoc/>
		public virtual void Reload()
		{
			this.Settings?.Reload();
			this.LoadFromSettings();
		}

		/// <inheritdoc/>
		public virtual void Reset()
		{
			this.Settings?.Reset();
			this.LoadFromSettings();
		}

		/// <inheritdoc/>
		public virtual void Save()
		{
			this.SaveToSettings();
			this.Settings?.Save();
		}

		/// <inheritdoc/>
		public virtual void SaveAs(string filename)
		{
			this.SaveToSettings();
			Export(this.Settings, filename);
		}

		/// <inheritdoc/>
		public virtual void Load(string filename)
		{
			Import(this.Settings, filename);
			this.LoadFromSettings();
		}

		/// <summary>Copies the store's values into the properties of the same name.</summary>
		protected virtual void LoadFromSettings()
		{
			if (this.Settings != null)
			{
				foreach (SettingsProperty setting in this.Settings.Properties)
				{
					PropertyInfo property = this.GetType().GetProperty(setting.Name);
					if (property != null && property.CanWrite)
					{
						property.SetValue(this, this.Settings[setting.Name]);
					}
				}
			}

			this.NotifyPropertyChanged(null);
		}

		/// <summary>Copies the properties' values into the store's settings of the same name.</summary>
		protected virtual void SaveToSettings()
		{
			if (this.Settings != null)
			{
				foreach (SettingsProperty setting in this.Settings.Properties)
				{
					PropertyInfo property = this.GetType().GetProperty(setting.Name);
					if (property != null && property.CanRead)
					{
						this.Settings[setting.Name] = property.GetValue(this);
					}
				}
			}
		}

		/// <summary>Writes the store's values, serialized as the store keeps them, to a file.</summary>
		protected static void Export(ApplicationSettingsBase settings, string filename)
		{
			var root = new XElement("settings");
			foreach (SettingsProperty setting in settings.Properties)
			{
				object value = settings[setting.Name];
				root.Add(new XElement("setting", new XAttribute("name", setting.Name), settings.PropertyValues[setting.Name]?.SerializedValue ?? value));
			}

			new XDocument(root).Save(filename);
		}

		/// <summary>Sets the store's values from a file written by <see cref="Export"/>.</summary>
		protected static void Import(ApplicationSettingsBase settings, string filename)
		{
			foreach (XElement element in XDocument.Load(filename).Root.Elements("setting"))
			{
				string name = (string)element.Attribute("name");
				if (settings.Properties[name] == null)
				{
					continue;
				}

				object current = settings[name];
				SettingsPropertyValue value = settings.PropertyValues[name];
				value.SerializedValue = element.Value;
				value.Deserialized = false;
				settings[name] = value.PropertyValue;
			}
		}
	}
}
