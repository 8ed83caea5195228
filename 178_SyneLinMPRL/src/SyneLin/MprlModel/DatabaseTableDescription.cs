using System;

namespace SyneLin.MprlModel
{
	/// <summary>
	/// One table of a storage as a search lists it: its id (by which its elements are read) and its name.
	/// </summary>
	public class DatabaseTableDescription
	{
		/// <summary>Gets or sets the id of the table.</summary>
		public Guid TableUniqueID { get; set; }

		/// <summary>Gets or sets the name of the table.</summary>
		public string TableName { get; set; }

		/// <summary>The name of the group of tables the table belongs to.</summary>
		public string GroupName { get; set; }

		/// <summary>The design code the table belongs to; None for a table of every code.</summary>
		public GALVENO.CountryCode CountryCode { get; set; }
	}
}
