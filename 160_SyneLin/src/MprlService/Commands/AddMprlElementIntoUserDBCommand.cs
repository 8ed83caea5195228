using SyneLin.MprlModel;
using SyneLin.MprlModel.DataContract;
using SyneLin.MprlModel.StorageManager;
using SyneLin.MprlModel.Tables;
using SyneLin.MprlModel.Tables.Access;
using SyneLin.MprlModel.Tables.Access.Xml;
using System;
using System.Linq;

namespace SyneLin.MprlService.Commands
{
    /// <summary>
    /// Add a new MPRL element defined in MprlElement to the MPRL user database.
    /// </summary>
    public class AddMprlElementIntoUserDBCommand
    {
        /// <summary>
        /// arg must be an AddMprlElementIntoUserDBCommandArg. Empty group and table names are
        /// filled from the element data, the element is written to the user tables storage, and its
        /// header is returned.
        /// </summary>
        public IMprlElementHeader Execute(object arg)
        {
			AddMprlElementIntoUserDBCommandArg param = arg as AddMprlElementIntoUserDBCommandArg;

            if (string.IsNullOrWhiteSpace(param.GroupName))
            {
                if (param.ContainerType == TableContainerType.eSteel)
                {
                    // Steel elements always get this fixed group key, whatever their material
                    // type.
                    param.GroupName = "#LNG093";
                }
                else
                {
                    // When GroupName is empty for non-steel containers, the element data must
                    // contain IMprlMaterial.MaterialType.
                    PropertyDescriptor prop = param.MprlElement.Data.FirstOrDefault(x => x.Name == "IMprlMaterial.MaterialType");
                    param.GroupName = prop.Value.ToString();
                }
            }

            if (string.IsNullOrWhiteSpace(param.TableName))
            {
                PropertyDescriptor prop = param.MprlElement.Data.FirstOrDefault(x => x.Name == "IMprlMaterial.CountryCode");
                // The IMprlMaterial.CountryCode property must be present. A value that is not a
                // string leaves TableName null.
                param.TableName = prop.Value as string;
            }

            IStorage storage = StorageManager.Instance.GetStorageByType(StorageType.XAML_USER_TABLES);
            // The header table is resolved first so its Guid can be stamped on both the header and
            // the element before saving.
            Guid headerID = CreateMprlElementHeaderTable(storage, param.ContainerType, param.GroupName, param.TableName, param.TableID);
            IMprlElementHeader header = CreateElementHeader(storage);
            header.ElementTableType = param.ContainerType;
            header.DatabaseTableUniqueId = headerID;
			param.MprlElement.DatabaseTableUniqueId = header.DatabaseTableUniqueId;
			
			// Only an empty id is replaced, so an element that already has an id keeps it.
			if (param.MprlElement.UniqueElementId.Equals(Guid.Empty))
                param.MprlElement.UniqueElementId = Guid.NewGuid();				

			header.UniqueElementId = param.MprlElement.UniqueElementId;
            header.Name = param.MprlElement.Name;
            AddElementToDB(storage, param.MprlElement, header);
            return header;
        }
        private void AddElementToDB(IStorage storage, MprlElementData element, IMprlElementHeader header)
        {
            // Only storages reporting StorageType.XAML are written; for any other type nothing is
            // added or saved.
            if (storage.StorageType == StorageType.XAML)
            {
                XamlStorage xamlStorage = storage as XamlStorage;
                QueryTools.AddMprlElementData(xamlStorage.StorageData, element, header);
                xamlStorage.Save();
            }
        }
        private Guid CreateMprlElementHeaderTable(IStorage storage, TableContainerType containerType, string tableGroupName, string tableName, Guid tableUniqueID)
        {
            if (storage.StorageType == StorageType.XAML)
            {
                XamlStorage xamlStorage = storage as XamlStorage;
                Guid guid = MprlDBFactory.CreateElementHeaderTable(xamlStorage.StorageData, containerType, tableGroupName, tableName, tableUniqueID);
                return guid;
            }
            // Returned for any storage whose type is not XAML.
            return Guid.Empty;
        }
        public static IMprlElementHeader CreateElementHeader(IStorage storage)
        {
            if (storage.StorageType == StorageType.XAML)
            {
                return new MprlElementHeader();
            }
            return null;
        }
    }

    /// <summary>
    /// Defines input arguments for <see cref="AddMprlElementIntoUserDBCommand"/>.
    /// </summary>
    public class AddMprlElementIntoUserDBCommandArg
    {		
		/// <summary>
		/// Gets or sets the MPRL element data to add.
		/// </summary>
		public MprlElementData MprlElement { get; set; }

		/// <summary>
		/// Gets or sets type of the material. Related to MPRL manager tabs.
		/// </summary>
		public TableContainerType ContainerType { get; set; }

        /// <summary>
        /// Gets or sets tree view group name.
        /// </summary>
        public string GroupName { get; set; }

        /// <summary>
        /// Gets or sets a table name under the material type group, e.g. MPRL table name.
        /// </summary>
        public string TableName { get; set; }

        /// <summary>
        /// Gets or sets unique identifier of the table, e.g. a MPRL table to be added into,.
        /// If there is no MPRL table with this ID, a new one is created.
        /// </summary>
        public Guid TableID { get; set; }
    }
}
