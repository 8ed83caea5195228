/*
 * Declares the stored state of one connection item: its owner, units, container, project root
 * path, connection data, id and analysis setup. It also offers lookups of materials,
 * cross-sections and connectors by name. SetWsData and SetProjectWorkingDir replace the data and
 * the folder, and Commit reports its outcome as a bool. The Reset methods and Clear take no input
 * and return nothing.
 */
using System;
using SyneLin.Common;

namespace ConModeler.ConnectionPlugIn
{
    public interface IConnItemPersitence
    {
        IConnEditorItemOwner Owner { get; }
        IUnitsProvider UnitProvider { get; }
        Unity.IUnityContainer Container { get; }
        string ProjectPathRoot { get; }
        ConnectionDataContract DataWs { get; }
        Guid ConnectionID { get; }
        IConnectionSetup ConnectionAnalysisSetup { get; }
        GALVENO.StructModel.Libraries.Material.IMaterialFactory MaterialFactory { get; }
        GALVENO.StructModel.Libraries.CrossSection.ICssFactory CssFactory { get; }

        GALVENO.StructModel.Libraries.Material.IMaterial GetMaterialByName(string materialName);
        /// <summary>
        /// Takes the material name as well as the cross-section name.
        /// </summary>
        GALVENO.StructModel.Libraries.CrossSection.ICrossSection GetCrossSectionByName(string cssName, string materialName);
        SyneLin.Connections.Model.IConnectorProperties GetConnectorByName(string connectorName);
        System.Collections.Generic.ISet<int> DeactivatedBeams { get; }

        GALVENO.StructModel.Libraries.Material.IMaterial GetMaterialByType(SyneLin.WsLibCssService.MaterialType materialType);

        bool Commit();
        void DataRecorderUpdate(System.Collections.Generic.List<WsDataRecord> data);
        void SetWsData(ConnectionDataContract data);
        void SetProjectWorkingDir(string dir);
        void ResetCrossSections();
        void ResetConnectors();
        void ResetMaterials();
        void Clear();
    }
}
