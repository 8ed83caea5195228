using System;
using CI.DataModel;
using GALVENO.Services.Prestress;
using GALVENO.UI.Services.Prestress.Protocol;

namespace GALVENO.Prestress.TendonDesignerProject
{
	/// <summary>
	/// Pc +/- predstavuje nastavenie nvhu tabulky pre jednu tabulku
	/// </summary>
	[Obsolete]
	class ProtocolSettingsItemTable : PersistentBase, IProtocolSettingsItemTable
	{
		#region Fields

		private bool printTable;
		private string tableName;
		private Object presenterType;

		#endregion Fields

		#region Ctors

		/// <summary>
		/// Constructor
		/// </summary>
		public ProtocolSettingsItemTable()
		{
			// Goes through the property setter, so Modify is raised on construction because the
			// field starts as false.
			PrintTable = true;
			TableName = string.Empty;
			PresenterType = TendonDesignerTableTypes.NoSet;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public ProtocolSettingsItemTable(bool print, string name, TendonDesignerTableTypes type)
		{
			// Writes the fields directly, so this constructor never calls Modify.
			printTable = print;
			tableName = name;
			presenterType = type;
		}

		#endregion Ctors 

		#region Properties

		/// <summary>
		/// Tabulka sa vytlaci do protokolu
		/// </summary>
		public bool PrintTable
		{
			get { return printTable; }
			set
			{
				if (printTable != value)
				{
					printTable = value;
					Modify();
				}
			}
		}

		/// <summary>
		/// Description
		/// </summary>
		public string TableName
		{
			get { return tableName; }
			set
			{
				// Changing the name does not call Modify, so a rename alone does not mark the
				// document as changed.
				if (tableName != value)
				{
					tableName = value;
				}
			}
		}

		/// <summary>
		/// Object PresenterType
		/// </summary>
		public Object PresenterType
		{
			get { return presenterType; }
			set
			{
				// Compares references of boxed values, so an equal enum value boxed again still
				// counts as a change.
				if (presenterType != value)
				{
					presenterType = value;
				}
			}
		}

		#endregion Properties

	}
}
