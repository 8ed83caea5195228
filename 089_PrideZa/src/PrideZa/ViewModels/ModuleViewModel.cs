using System.Windows;
using System.Windows.Input;


namespace PrideZa.ViewModels
{
	/// <summary>
	/// Immutable description of one tile: caption, icon, and the command and parameter it runs when
	/// clicked.
	/// </summary>
	internal class ModuleViewModel
	{
		public ModuleViewModel(string name, string imageSource, ICommand command, object commandParameter)
		{
			this.Name = name;
			this.ImageSource = imageSource;
			this.Command = command;
			this.CommandParameter = commandParameter;
			// Every tile gets the same fixed functionality string; the constructor offers no way
			// to set it.
			this.Functionality = "ChangeLook|SmoothImage";
		}


		public ICommand Command { get; private set; }

		public object CommandParameter { get; private set; }

		/// <summary>
		/// The module the tile starts; null for a tile that opens a web page.
		/// </summary>
		public Module? Module => this.CommandParameter as Module?;

		public string Functionality { get; private set; }

		public string ImageSource { get; private set; }

		public string Name { get; private set; }
	}
}
