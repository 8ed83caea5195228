using CI.DataModel;

namespace GALVENO.Prestress.TendonDesignerProject
{
	/// <summary>
	/// One table of a report section: its name, its table type and whether it is printed.
	/// </summary>
	public interface IProtocolSettingsItemTable : IPersistentBase
	{
		/// <summary>Gets or sets whether the table is printed.</summary>
		bool PrintTable { get; set; }

		/// <summary>Gets or sets the name of the table.</summary>
		string TableName { get; set; }

		/// <summary>Gets or sets the table type (a TendonDesignerTableTypes value).</summary>
		object PresenterType { get; set; }

		/// <summary>Copies the table setting.</summary>
		object Clone();
	}
}
