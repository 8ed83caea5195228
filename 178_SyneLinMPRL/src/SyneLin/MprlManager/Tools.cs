using System;
using System.Collections.Generic;
using SyneLin.MprlModel;
using SyneLin.MprlModel.StorageManager;

namespace SyneLin.MprlManager
{
	/// <summary>
	/// Lists of the library's items for the links that read the library themselves.
	/// </summary>
	public static class Tools
	{
		/// <summary>
		/// Every cross-section of the library's cross-section tables for the design code: its name,
		/// the name of its table and its id, as (Item1, Item2, Item3).
		/// </summary>
		public static List<Tuple<string, string, string>> GetAllMprlCrossections(SyneLin.OpenModel.CountryCode countryCode)
		{
			return GetAll(countryCode, TableContainerType.CrossSection);
		}

		/// <summary>
		/// Every material of the library's material and steel tables for the design code: its name,
		/// the name of its table and its id, as (Item1, Item2, Item3).
		/// </summary>
		public static List<Tuple<string, string, string>> GetAllMprlMaterials(SyneLin.OpenModel.CountryCode countryCode)
		{
			return GetAll(countryCode, TableContainerType.Material, TableContainerType.Steel);
		}

		private static List<Tuple<string, string, string>> GetAll(SyneLin.OpenModel.CountryCode countryCode, params TableContainerType[] kinds)
		{
			// The open model's codes bear the library's names; a code the library lacks reads the
			// tables of every code.
			GALVENO.CountryCode code;
			if (!Enum.TryParse(countryCode.ToString(), out code))
			{
				code = GALVENO.CountryCode.None;
			}

			var items = new List<Tuple<string, string, string>>();
			var seenTables = new HashSet<Guid>();
			IStorage storage = StorageManager.Instance.GetStorage();
			foreach (TableContainerType kind in kinds)
			{
				var filter = new MprlFilter { ContainerType = kind, CountryCodeFilter = code };
				foreach (DatabaseTableDescription table in storage.GetDatabaseTree(filter))
				{
					if (!seenTables.Add(table.TableUniqueID))
					{
						continue;
					}

					foreach (IMprlElementHeader header in storage.GetTable(table.TableUniqueID))
					{
						items.Add(Tuple.Create(header.Name, table.TableName, header.UniqueElementId.ToString()));
					}
				}
			}

			return items;
		}
	}
}
