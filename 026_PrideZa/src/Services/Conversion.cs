namespace PrideZa.Services
{
	using System;
	using CI.BasicTypes;
	using PrideZa.Store;
	using Prism.Mvvm;

	/// <summary>
	/// Bindable form of a name mapping: every setter goes through SetProperty, so the change
	/// notification is raised for bindings.
	/// </summary>
	public class Conversion : BindableBase, IConversionItem
	{
		private string groupId;
		private string group;
		private string original;
		private string newText;
		private string code;
		private bool isConverted;
		private bool convertedByRegex;
		private bool loadByName;
		/// <summary>
		/// Holds any object; nothing in this class reads it or checks its type.
		/// </summary>
		private object originalItem;
		/// <summary>
		/// Stored as a DateTime here, while PersistentConversion keeps Date as a string.
		/// </summary>
		private DateTime date;
		private string link;
		private string sourceProject;

		public Conversion()
		{

		}

		/// <summary>
		/// Gets or sets the group ID.
		/// </summary>
		public string GroupId { get => groupId; set => SetProperty(ref groupId, value); }

		/// <summary>
		/// Gets or sets the Group
		/// </summary>
		public string Group { get => group; set => SetProperty(ref group, value); }

		/// <summary>
		/// Gets or sets the original
		/// </summary>
		public string Original { get => original; set => SetProperty(ref original, value); }

		/// <summary>
		/// Gets or sets the new name
		/// </summary>
		public string New { get => newText; set => SetProperty(ref newText, value); }

		/// <summary>
		/// Gets or sets the Code
		/// </summary>
		public string Code { get => code; set => SetProperty(ref code, value); }

		/// <summary>
		/// Gets or sets a value indicating whether it is converted
		/// </summary>
		public bool IsConverted { get => isConverted; set => SetProperty(ref isConverted, value); }

		/// <summary>
		/// Gets or sets a value indicating whether it was converted by a regex
		/// </summary>	
		public bool ConvertedByRegex { get => convertedByRegex; set => SetProperty(ref convertedByRegex, value); }

		/// <summary>
		/// Gets or sets a value indicating whether it was loaded by name
		/// </summary>
		public bool LoadByName { get => loadByName; set => SetProperty(ref loadByName, value); }

		/// <summary>
		/// Gets or sets the original item
		/// </summary>
		public object OriginalItem { get => originalItem; set => SetProperty(ref originalItem, value); }

		/// <inheritdoc />
		public DateTime Date { get => date; set => SetProperty(ref date, value); }

		/// <inheritdoc />
		public string Link { get => link; set => SetProperty(ref link, value); }

		/// <inheritdoc />
		public string SourceProject { get => sourceProject; set => SetProperty(ref sourceProject, value); }
	}
}
