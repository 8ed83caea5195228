using System;
using System.Configuration;
using System.Windows.Media;

namespace GALVENO.UI.Common
{
	/// <summary>
	/// What a program's brand sets for it at its start: the brand, the resource dictionaries merged
	/// into the program's resources, the product's name, icon and logo, the About control and the
	/// brand's own settings.
	/// </summary>
	public class WsAppSettings
	{
		public Brand Brand { get; set; }

		/// <summary>The URIs of the resource dictionaries the program merges, in order (later ones win).</summary>
		public string[] ResourceDictionaries { get; set; }

		/// <summary>The style dictionaries (<see cref="ResourceDictionaries"/>), under the name the application base gives them.</summary>
		public string[] MergedStyles
		{
			get => this.ResourceDictionaries;
			set => this.ResourceDictionaries = value;
		}

		public string ProductName { get; set; }

		public ImageSource Icon { get; set; }

		public ImageSource Logo { get; set; }

		/// <summary>The type of the control that the About dialog shows for the brand.</summary>
		public Type AboutControlType { get; set; }

		/// <summary>The brand's own user settings.</summary>
		public ApplicationSettingsBase Settings { get; set; }
	}
}
