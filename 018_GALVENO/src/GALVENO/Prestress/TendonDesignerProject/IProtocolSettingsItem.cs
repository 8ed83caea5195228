using System.Collections.Generic;
using CI.DataModel;

namespace GALVENO.Prestress.TendonDesignerProject
{
	/// <summary>
	/// The protocol settings of one report section: whether its explanations, nonconformities,
	/// pictures and tables are printed, the picture size and the lists of pictures and tables.
	/// </summary>
	public interface IProtocolSettingsItem : IPersistentBase
	{
		/// <summary>Gets or sets whether the result explanation is printed (null: not offered).</summary>
		bool? ResultExplanation { get; set; }

		/// <summary>Gets or sets whether the nonconformities are printed (null: not offered).</summary>
		bool? ResultNonconformity { get; set; }

		/// <summary>Gets or sets whether the pictures are printed.</summary>
		bool ResultPictures { get; }

		/// <summary>Gets or sets whether the tables are printed.</summary>
		bool ResultTables { get; }

		/// <summary>Gets or sets the height of the pictures.</summary>
		int PictureHeight { get; set; }

		/// <summary>Gets or sets the width of the pictures.</summary>
		int PictureWidth { get; set; }

		/// <summary>Gets or sets the pictures of the section.</summary>
		IList<IProtocolSettingsItemPicture> PictureList { get; set; }

		/// <summary>Gets or sets the tables of the section.</summary>
		IList<IProtocolSettingsItemTable> TableList { get; set; }

		/// <summary>Adds a picture of the given presenter type.</summary>
		void AddPicture(string name, object type, bool print = true);

		/// <summary>Adds a table of the given type.</summary>
		void AddTable(string name, object type, bool print);

		/// <summary>Copies the settings with their own lists.</summary>
		object Clone();
	}
}
