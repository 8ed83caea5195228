/*
 * View model for one material that lists the project's material data records matching this
 * material's type and the active design code, and exposes the record assigned to the material by
 * its Name. The list is built lazily from the main editor's project and cached until
 * ResetMaterialDataCollection clears it and raises change notifications. Callers must reset it
 * after the project's material data or the code setting changes. Reads and writes of the selection
 * go through the project's SetMaterialData, keyed by Name.
 */
using SyneLin.WsLibCssClient;
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;
using DRDModeler;
using DRDModeler.DRDPlugIn;
using SyneLin.WsLibCssService;

namespace DRDModeler.PlugIn
{
    public class DRDMaterialVM : MaterialVM
    {
        /// <summary>
        /// The collection field starts null, so the first read of DRDMaterialDataCollection builds
        /// it.
        /// </summary>
        public DRDMaterialVM(IUnityContainer container) : base(container)
        {
            mainEditorVM = container.Resolve<IMainEditorVM>();
            drdMaterialDataCollection = null;
        }

        public IList<DRDMateialDataSource> DRDMaterialDataCollection
        {
            get
            {
                // If the project has no Materials object, the cached list stays empty but non-null
                // and is not rebuilt until the next reset.
                if (this.drdMaterialDataCollection == null)
                {
                    drdMaterialDataCollection = new List<DRDMateialDataSource>();
                    if (this.mainEditorVM.Project.Materials != null)
                    {
                        foreach (DRDMaterialDataWr drdMatData in this.mainEditorVM.Project.Materials.MaterialDataList)
                        {
                            // The field is assigned before this loop, so if CheckMaterialType
                            // throws, the partly filled list stays cached and later reads return
                            // it without retrying.
                            if (this.CheckMaterialType(drdMatData))
                            {
                                this.drdMaterialDataCollection.Add(new DRDMateialDataSource(drdMatData.Id, drdMatData.Name));
                            }
                        }
                    }
                }
                return this.drdMaterialDataCollection;
            }            
        }

        public DRDMateialDataSource DRDMaterialDataId
        {
            get
            {
                // This getter has a side effect. If the project has a Materials object but holds no
                // data record for this material's name, SetMaterialData(Name) is called to create or
                // assign one, and the lookup is repeated.
                var idDRDMaterialData = this.mainEditorVM.Project.Materials?.MaterialDataList.FirstOrDefault(m => m.MaterialName == this.Name);
                if (idDRDMaterialData == null && this.mainEditorVM.Project.Materials != null)
                {
                    mainEditorVM.Project.SetMaterialData(this.Name);
                    idDRDMaterialData = this.mainEditorVM.Project.Materials.MaterialDataList.FirstOrDefault(m => m.MaterialName == this.Name);
                }
                // Returns the cached entry whose Id equals the assigned record's Id; if none
                // matches or no record exists, it falls back to the first entry, which is null
                // when the list is empty.
                if (idDRDMaterialData != null)
                {
                    if (DRDMaterialDataCollection.Any(c => c.Id == idDRDMaterialData.Id))
                        return DRDMaterialDataCollection.FirstOrDefault(c => c.Id == idDRDMaterialData.Id);
                }
                return DRDMaterialDataCollection.FirstOrDefault();
            }
            set
            {
                // A null value writes nothing but still raises the notification, so bound views
                // re-read the getter.
                if(value != null)
                    mainEditorVM.Project.SetMaterialData(this.Name, value.Id);
                this.OnPropertyChanged(nameof(DRDMaterialDataId));
            }
        }
        /// <summary>
        /// Both properties are notified because the selected item is looked up in the collection
        /// being rebuilt.
        /// </summary>
        public void ResetMaterialDataCollection()
        {
            this.drdMaterialDataCollection = null;
            this.OnPropertyChanged(nameof(DRDMaterialDataCollection));
            this.OnPropertyChanged(nameof(DRDMaterialDataId));
        }

        private IMainEditorVM mainEditorVM;
        private IList<DRDMateialDataSource> drdMaterialDataCollection;

        /// <summary>
        /// Maps the material's type and the active code to one expected material type id and keeps
        /// the record only if its MaterialTypeId equals that id. Steel, aluminium and bBeton each
        /// have an id for EC3 and for ANSIAISC360_16; hardeningLayer has one only for EC3. Any
        /// other material or code throws NotSupportedException, so a single unsupported combination
        /// stops the whole collection build.
        /// </summary>
        private bool CheckMaterialType(DRDMaterialDataWr drdMatData)
        {
            if (this.Material.MaterialType == MaterialType.steel)
            {
                switch (this.mainEditorVM.Settings.CodeSetup.CodeType)
                {
                    case CodeType.EC3:
                        return drdMatData.MaterialTypeId == new Guid("00000000-0000-0000-0000-000000000001");
                    case CodeType.ANSIAISC360_16:
                        return drdMatData.MaterialTypeId == new Guid("00000000-0000-0000-0000-000000000002");
                    default:
                        throw new NotSupportedException("Unsupported material or code type.");
                }
            }
            else
            {
                if (this.Material.MaterialType == MaterialType.aluminium)
                {
                    switch (this.mainEditorVM.Settings.CodeSetup.CodeType)
                    {
                        case CodeType.EC3:
                            return drdMatData.MaterialTypeId == new Guid("00000000-0000-0000-0000-000000000003");
                        case CodeType.ANSIAISC360_16:
                            return drdMatData.MaterialTypeId == new Guid("00000000-0000-0000-0000-000000000004");
                        default:
                            throw new NotSupportedException("Unsupported material or code type.");
                    }
                }
                else
                {
                    if (this.Material.MaterialType == MaterialType.bBeton)
                    {
                        switch (this.mainEditorVM.Settings.CodeSetup.CodeType)
                        {
                            case CodeType.EC3:
                                return drdMatData.MaterialTypeId == new Guid("00000000-0000-0000-0000-000000000005");
                            case CodeType.ANSIAISC360_16:
                                return drdMatData.MaterialTypeId == new Guid("00000000-0000-0000-0000-000000000006");
                            default:
                                throw new NotSupportedException("Unsupported material or code type.");
                        }
                    }
                    else
                    {
                        if (this.Material.MaterialType == MaterialType.hardeningLayer)
                        {
                            switch (this.mainEditorVM.Settings.CodeSetup.CodeType)
                            {
                                case CodeType.EC3:
                                    return drdMatData.MaterialTypeId == new Guid("00000000-0000-0000-0000-000000000007");
                                case CodeType.ANSIAISC360_16:
                                    throw new NotSupportedException("Hardening layer is not supported for the selected code.");
                                default:
                                    throw new NotSupportedException("Unsupported material or code type.");
                            }
                        }
                        else
                            throw new NotSupportedException("Unsupported material or code type.");
                    }
                }
            }
        }
        #region Nested Types

        /// <summary>
        /// An id and name pair shown in the selection list; ToString returns Name so list controls
        /// that display items as strings show the material data name.
        /// </summary>
        public class DRDMateialDataSource
        {
            public DRDMateialDataSource(int id, string name)
            {
                this.Id = id;
                this.Name = name;
            }

            /// <summary>
            /// Copied from the Id of the record it was built from; DRDMaterialDataId matches on
            /// this value.
            /// </summary>
            public int Id { get; set; }

            public string Name { get; set; }

            public override string ToString()
            {
                return this.Name;
            }
        }
        #endregion // Nested Types
    }
}
