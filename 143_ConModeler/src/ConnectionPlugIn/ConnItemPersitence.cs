/*
 * Wraps one ConnectionDataContract and turns its records into model objects on request:
 * connectors, materials and cross-sections, plus the analysis setup for the contract's design
 * code. Connectors and cross-sections are cached in dictionaries keyed by the requested name, the
 * material conversion table and analysis setup are built lazily, and the Reset, Clear and
 * SetWsData methods drop those caches. SetWsData is where the material factory is chosen, so
 * name-based material and cross-section lookups depend on it (or on the public setter) having run
 * first. Commit hands the data and the change records gathered through DataRecorderUpdate to the
 * owner's InputOutputManager, then starts a new recording.
 */
using GALVENO.Services.Setup.Common.ECEN;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Sync;
using ConModeler.ConnectionPlugIn.Service.PDesign;
using SyneLin.Common;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.ConnectionBuilder.Properties;
using SyneLin.ConnectionPresenter.Reports;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssService.Gcss.Service;
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;
using Unity.Injection;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Connection data facade.
    /// </summary>
    public class ConnItemPersitence : IConnItemPersitence
    {
        /// <summary>
        /// Backing field for DataWs; the lookup and setup members read it through the property or
        /// directly.
        /// </summary>
        private ConnectionDataContract dataWs;
        /// <summary>
        /// Change records gathered between commits; Commit and SetWsData replace it with
        /// WsDataRecorderInfo.Default.
        /// </summary>
        private WsDataRecorderInfo wsDataRecorderInfo;
        /// <summary>
        /// Cache of cross-sections by requested name; it stays null until the first
        /// GetCrossSectionByName call and goes back to null on ResetCrossSections or SetWsData.
        /// </summary>
        private Dictionary<string, ICrossSection> cssDictionary;
        /// <summary>
        /// Cache of connectors by requested name, created on the first GetConnectorByName call.
        /// </summary>
        private Dictionary<string, IConnectorProperties> connectorDictionary;
        /// <summary>
        /// Conversion table between material IDs; GetMaterialTable builds it on first use from
        /// dataWs.Materials.
        /// </summary>
        private IMaterialContainerConversionTable materialTable;
        private string projectPathRoot;
        /// <summary>
        /// Analysis setup cached by the ConnectionAnalysisSetup getter until SetWsData sets it back
        /// to null.
        /// </summary>
        private IConnectionSetup connectionAnalysisSetup;
        private IMaterialFactory materialFactory;
        private ICssFactory cssfactory;
        /// <summary>
        /// Pre-design service, resolved only when the container has one registered; otherwise it
        /// stays null.
        /// </summary>
        private readonly IPreDesignService preDesignService;

        #region Construction

        /// <summary>
        /// Default ctor.
        /// </summary>
        public ConnItemPersitence()
        {
        }

        /// <summary>
        /// Connection data constructor.
        /// </summary>
        /// <param name="owner">Owner.</param>
        /// <param name="dataContract">Connection data.</param>
        public ConnItemPersitence(IConnEditorItemOwner owner, ConnectionDataContract dataContract)
        {
            // Stores the contract as given; the code-setup defaults and the material factory
            // choice are made by SetWsData, not here.
            dataWs = dataContract;
            Owner = owner;
            Container = owner.Container;
            // Each instance starts with its own empty set of deactivated beams.
            DeactivatedBeams = new HashSet<int>();
            // The registration check keeps construction from calling Resolve when no pre-design
            // service is registered.
            if (Container.IsRegistered<IPreDesignService>())
            {
                this.preDesignService = Container.Resolve<IPreDesignService>();
            }
        }

        /// <summary>
        /// Connection data constructor.
        /// </summary>
        /// <param name="owner">Owner.</param>
        /// <param name="cssfactory">Default css factory.</param>
        public ConnItemPersitence(IConnEditorItemOwner owner, ICssFactory cssfactory)
        {
            // No contract is set here, so DataWs stays null until SetWsData, and ConnectionID
            // returns Guid.Empty until then.
            Owner = owner;
            UnitProvider = owner.UnitsProvider;
            Container = owner.Container;
            this.CssFactory = cssfactory;
            DeactivatedBeams = new HashSet<int>();
            if (Container.IsRegistered<IPreDesignService>())
            {
                this.preDesignService = Container.Resolve<IPreDesignService>();
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Owner.
        /// </summary>
        public IConnEditorItemOwner Owner { get; private set; }

        /// <summary>
        /// Units provider.
        /// </summary>
        public IUnitsProvider UnitProvider { get; private set; }

        /// <summary>
        /// Container.
        /// </summary>
        public IUnityContainer Container { get; private set; }

        /// <summary>
        /// Connection data.
        /// </summary>
        public ConnectionDataContract DataWs
        {
            get => dataWs;
            set
            {
                dataWs = value;
            }
        }

        /// <summary>
        /// Guid of connection.
        /// </summary>
        public Guid ConnectionID
        {
            get
            {
                // A missing contract yields Guid.Empty instead of a null dereference.
                if (DataWs == null)
                    return Guid.Empty;
                // Requires HeaderData on any non-null contract.
                return DataWs.HeaderData.ConnectionID;
            }
        }

        /// <summary>
        /// Extern property - Project path root.
        /// </summary>
        public string ProjectPathRoot
        {
            get { return projectPathRoot; }
            private set { projectPathRoot = value; }
        }

        /// <summary>
        /// CSS dictionary (cache).
        /// </summary>
        public IDictionary<string, ICrossSection> CssDictionary
        {
            get
            {
                return cssDictionary;
            }
        }

        /// <summary>
        /// Material table for conversion between material IDs.
        /// </summary>
        public IMaterialContainerConversionTable MaterialTable
        {
            get
            {
                return materialTable;
            }
        }

        /// <summary>
        /// Deactivated beams.
        /// </summary>
        public ISet<int> DeactivatedBeams { get; private set; }

        /// <summary>
        /// Connector dictionary (cache).
        /// </summary>
        public IDictionary<string, IConnectorProperties> ConnectorDictionary
        {
            get
            {
                return connectorDictionary;
            }
        }

        /// <summary>
        /// Analysis setup.
        /// It is cached. Call reset for the new construction.
        /// </summary>
        public IConnectionSetup ConnectionAnalysisSetup
        {
            get
            {
                // The steel setup is built only the first time; later reads reuse it until
                // SetWsData clears the field.
                if (connectionAnalysisSetup == null)
                {
                    connectionAnalysisSetup = new ConnectionSetup();
                    switch (DataWs.HeaderData.DesignCode)
                    {
                        // Australian code is the only case that also sets friction coefficients
                        // (0.35 for the P-bolt value, 0.55 for the general one) and Anchor_Fiar
                        // 0.67; the cast below is valid because SteelSetup was just given a
                        // SteelSetupAUS.
                        case CodeType.AUS:
                            connectionAnalysisSetup.SteelSetup = new GALVENO.Services.Setup.Steel.AUS.SteelSetupAUS();
                            connectionAnalysisSetup.FrictionCoefficientPbolt = 0.35;
                            connectionAnalysisSetup.FrictionCoefficient = 0.55;
                            ((GALVENO.Services.Setup.Steel.AUS.SteelSetupAUS)connectionAnalysisSetup.SteelSetup).Anchor_Fiar = 0.6700;
                            break;
                        case CodeType.USA:
                            connectionAnalysisSetup.SteelSetup = new GALVENO.Services.Setup.Steel.American.SteelSetupAISC();
                            break;
                        case CodeType.CAN:
                            connectionAnalysisSetup.SteelSetup = new GALVENO.Services.Setup.Steel.Canada.SteelSetupCanada();
                            break;
                        case CodeType.RUS:
                            connectionAnalysisSetup.SteelSetup = new GALVENO.Services.Setup.Steel.RUS.SteelSetupRUS();
                            break;
                        case CodeType.CHN:
                            connectionAnalysisSetup.SteelSetup = new GALVENO.Services.Setup.Steel.CHN.SteelSetupCHN();
                            break;
                        case CodeType.IND:
                            connectionAnalysisSetup.SteelSetup = new GALVENO.Services.Setup.Steel.IND.SteelSetupIND();
                            break;
                        case CodeType.HKG:
                            connectionAnalysisSetup.SteelSetup = new GALVENO.Services.Setup.Steel.HKG.SteelSetupHKG();
                            break;
                        // ECEN and any code not listed above get the ECEN steel setup.
                        default:
                            {
                                connectionAnalysisSetup.SteelSetup = new GALVENO.Services.Setup.Steel.ECEN.SteelSetupECEN();
                            }
                            break;
                    }
                }

                // Runs on every read, not only on the first build, so the first code-setup entry's
                // library data is written into the cached setup each time; Enumerable.First throws
                // when CodeSetup is empty.
                var codeSetupData = DataWs.CodeSetup.Values.First();
                var codeSetupItem = Owner.Container.Resolve<CodeSetupFactory>().CreateType(codeSetupData.TypeId);

                // With no library data the setup keeps only the values set by the switch above.
                if (codeSetupData.LibData != null)
                {
                    codeSetupItem.ToSM(connectionAnalysisSetup, codeSetupData.LibData);
                }

                return connectionAnalysisSetup;
            }
        }
        #endregion

        /// <summary>
        /// Set connection data.
        /// </summary>
        /// <param name="data">Data.</param>
        public void SetWsData(ConnectionDataContract data)
        {
            // Replacing the contract here is what lets all the cache resets below take effect for
            // the new data.
            DataWs = data;

            // Only the first code-setup entry is used, the same one the ConnectionAnalysisSetup
            // getter reads.
            var csSetupData = DataWs.CodeSetup.Values.First();

            if (csSetupData != null && csSetupData.LibData == null)
            {
                var codeSetupItem = Owner.Container.Resolve<CodeSetupFactory>().CreateType(csSetupData.TypeId);
                // A missing library data block is filled with a clone of the setup type's initial
                // data, so later ConnectionAnalysisSetup reads have values to apply and edits
                // don't touch the definition's own InitData object.
                csSetupData.LibData = codeSetupItem.CreateDefine().InitData.Clone();
            }

            // New data starts a new recording and drops caches built from the old data's materials,
            // cross-sections and analysis setup.
            wsDataRecorderInfo = WsDataRecorderInfo.Default;
            cssDictionary = null;
            materialTable = null;
            connectionAnalysisSetup = null;

            // The MPRL manager resolved here is passed to whichever material factory the design
            // code selects.
            var mprl = Container.Resolve<SyneLin.MPRL.IMprlManager>();

            // There is no default branch, so for a design code not listed MaterialFactory keeps
            // whatever value it had before.
            switch (DataWs.HeaderData.DesignCode)
            {
                case CodeType.ECEN:
                    MaterialFactory = new GALVENO.StructModel.Libraries.Material.ECEN.MaterialFactoryECEN(null, mprl);
                    break;
                case CodeType.HKG:
                    MaterialFactory = new GALVENO.StructModel.Libraries.Material.HKG.MaterialFactoryHKG(null, mprl);
                    break;
                case CodeType.USA:
                    MaterialFactory = new GALVENO.StructModel.Libraries.Material.American.MaterialFactoryAmerican(null, mprl);
                    break;
                case CodeType.CAN:
                    MaterialFactory = new GALVENO.StructModel.Libraries.Material.Canadian.MaterialFactoryCAN(null, mprl);
                    break;
                case CodeType.AUS:
                    MaterialFactory = new GALVENO.StructModel.Libraries.Material.AUS.MaterialFactoryAUS(null, mprl);
                    break;
                case CodeType.RUS:
                    MaterialFactory = new GALVENO.StructModel.Libraries.Material.RUS.MaterialFactoryRUS(null, mprl);
                    break;
                case CodeType.CHN:
                    MaterialFactory = new GALVENO.StructModel.Libraries.Material.CHN.MaterialFactoryCHN(null, mprl);
                    break;
                case CodeType.IND:
                    MaterialFactory = new GALVENO.StructModel.Libraries.Material.IND.MaterialFactoryIND(null, mprl);
                    break;
            }
        }

        #region Transaction

        /// <summary>
        /// Commit data to CDB.
        /// </summary>
        /// <returns>True, when data were commited.</returns>
        public bool Commit()
        {
            // Sends the current contract together with the records gathered since the last commit
            // or SetWsData.
            var ret = Owner.InputOutputManager.CommitData(DataWs, wsDataRecorderInfo);

            // Recording restarts whether or not CommitData reported success.
            wsDataRecorderInfo = WsDataRecorderInfo.Default;
            return ret;
        }

        /// <summary>
        /// Adds change records to the current recording; the next Commit sends them with the data.
        /// </summary>
        public void DataRecorderUpdate(List<WsDataRecord> data)
        {
            wsDataRecorderInfo.DataRecorderUpdate(data);
        }
        #endregion

        #region Cache reset

        /// <summary>
        /// Reset cross-sections cache.
        /// </summary>
        public void ResetCrossSections()
        {
            // Setting the field to null makes the next cross-section lookup build a fresh
            // dictionary.
            cssDictionary = null;
        }

        /// <summary>
        /// Reset connectors cache.
        /// </summary>
        public void ResetConnectors()
        {
            // Setting the field to null makes the next connector lookup build a fresh dictionary.
            connectorDictionary = null;
        }
        /// <summary>
        /// Reset conversionTable cache.
        /// </summary>
        public void ResetMaterials()
        {
            // The next GetMaterialTable call rebuilds the table from the current dataWs.Materials.
            materialTable = null;
        }

        /// <summary>
        /// Clear cache.
        /// </summary>
        public void Clear()
        {
            // Unlike the Reset methods, this empties the existing dictionaries in place and leaves
            // the material table and analysis setup untouched.
            connectorDictionary?.Clear();
            cssDictionary?.Clear();
        }
        #endregion

        #region Cache interface

        /// <summary>
        /// Create/Read connector by notation from CDB.
        /// </summary>
        /// <param name="connectorName">Connector notation.</param>
        /// <returns>Connector.</returns>
        /// <remarks>Connectors with notation "@i" are used from CDB, connector "bfirst" is generated.</remarks>
        public IConnectorProperties GetConnectorByName(string connectorName)
        {
            // The property returns the same field, so this creates the connector cache on first
            // use.
            if (ConnectorDictionary == null)
            {
                connectorDictionary = new Dictionary<string, IConnectorProperties>();
            }

            IConnectorProperties ret;
            // A cached name returns the same connector instance every time.
            if (!connectorDictionary.TryGetValue(connectorName, out ret))
            {
                // A name that ParseID maps to 0 gets a default ConnectorProperties instead of a
                // contract lookup.
                int id = ConnEditorItemsTools.ParseID(connectorName);
                if (id == 0)
                {
                    ret = new SyneLin.Connections.Param.ConnectorProperties();
                    connectorDictionary.Add(connectorName, ret);
                }
                else
                {
                    // An ID missing from BoltAssembly also falls back to default properties;
                    // CreateConnector can return null, and that null is cached under the name as
                    // well.
                    if (DataWs.BoltAssembly.ContainsKey(id))
                        ret = CreateConnector(DataWs.BoltAssembly[id]);
                    else
                        ret = new SyneLin.Connections.Param.ConnectorProperties();
                    ConnectorDictionary.Add(connectorName, ret);
                }
            }

            return ret;
        }

        /// <summary>
        /// Create connector.
        /// </summary>
        /// <param name="data">Connector from CDB.</param>
        /// <returns>Connector.</returns>
        private IConnectorProperties CreateConnector(BoltAssemblyData data)
        {
            // Without data or library data there is nothing to convert, so null is returned.
            if (data != null && data.LibData != null)
            {
                var boltFactory = Container.Resolve<FastenerLibFactory>();
                // The fastener library type chosen by TypeId fills a new BoltAssembly from the
                // library data, mapping materials through the conversion table.
                var boltTraits = boltFactory.CreateType(data.TypeId);

                GALVENO.StructModel.Libraries.Material.BoltAssembly bolt = new GALVENO.StructModel.Libraries.Material.BoltAssembly();

                boltTraits.ToCM(bolt, data.LibData, GetMaterialTable());

                // Every code except HKG uses the general MPRL connector wrapper.
                if (DataWs.HeaderData.DesignCode != CodeType.HKG)
                {
                    return new SyneLin.Connections.Wrapper.MprlConnectorProp(bolt);
                }
                else
                {
                    // In this case we must use a different CConn wrapper with a special notion of bolt shear area and area gross.
                    return new SyneLin.Connections.Wrapper.MprlConnectorPropHKG(bolt);
                }

            }

            return null;
        }

        /// <summary>
        /// Create material by name.
        /// </summary>
        /// <param name="materialName">Material name - ID or calculated name.</param>
        /// <returns>Material.</returns>
        /// <remarks>Material with "@i" are used from CDB.</remarks>
        public IMaterial GetMaterialByName(string materialName)
        {
            // Materials are not cached here; each call resolves anew.
            int id = ConnEditorItemsTools.ParseID(materialName);
            if (id == 0)
            {
                // Material without the id...
                var material = MaterialFactory.CreateMatSteel(materialName);
                if (material == null)
                {
                    material = MaterialFactory.CreateMatWelding(materialName);
                    if (material == null)
                        throw new SyneLin.Connections.ConnectionCmdException(String.Format(Resources.ErrMsg_CannotCreateMaterial, materialName));
                }

                return material;
            }

            IMaterial mat;
            // The lookup result is not checked, so an ID with no conversion-table entry yields the
            // out parameter's default, null.
            GetMaterialTable().TryGetSMMaterial(id, out mat);
            return mat;
        }

        /// <summary>
        /// Create cross-sections by name.
        /// </summary>
        /// <param name="cssName">Cross-section name - ID or calculated name.</param>
        /// <param name="materialName">Material name .</param>
        /// <returns>Cross-sections.</returns>
        /// <remarks>Cross-sections with notation "@i" are used from CDB.</remarks>
        public ICrossSection GetCrossSectionByName(string cssName, string materialName)
        {
            // Same lazy creation as the connector cache.
            if (cssDictionary == null)
            {
                cssDictionary = new Dictionary<string, ICrossSection>();
            }

            ICrossSection ret;
            if (!cssDictionary.TryGetValue(cssName, out ret))
            {
                int id = ConnEditorItemsTools.ParseID(cssName);
                if (id == 0)
                {

                    // The material is resolved only on a cache miss for a name without an ID, so
                    // an unknown material name throws only then.
                    var material = GetMaterialByName(materialName);
                    // create cross section directly
                    ret = CssFactory.CreateCrossSection(cssName, material, Guid.Empty, null);
                    cssDictionary.Add(cssName, ret);
                }
                else
                {
                    // An ID missing from the contract adds nothing to the cache, so the method
                    // returns null and a later call tries the lookup again.
                    if (DataWs.CrossSections.TryGetValue(id, out CrossSectionData data))
                    {
                        ret = CreateCrossSection(data);

                        // The key is checked again before Add, so Add cannot throw on a name that
                        // is already cached.
                        if (!cssDictionary.ContainsKey(cssName))
                        {
                            cssDictionary.Add(cssName, ret);
                        }
                        
                    }
                }
            }

            // One final lookup serves every path, returning the cached entry or null when none was
            // stored.
            if (cssDictionary.TryGetValue(cssName, out ICrossSection res))
            {
                return res;
            }
            
            return null;
        }

        /// <summary>
        /// Initialization after construction by unity.
        /// </summary>
        /// <param name="dir">Projects root working directory.</param>
        [InjectionMethod]
        public void SetProjectWorkingDir([Dependency("ProjectWorkingDir")] string dir)
        {
            // Unity calls this injection method after construction, passing the string registered
            // under the name ProjectWorkingDir.
            ProjectPathRoot = dir;
        }

        /// <summary>
        /// Create new cross-section from the CDB cross-section.
        /// </summary>
        /// <param name="cssData">Cross-section data container.</param>
        /// <returns>CrossSection.</returns>
        private ICrossSection CreateCrossSection(CrossSectionData cssData)
        {
            // Returns null when the data is missing, its payload can't be read, or the library
            // item builds no cross-section.
            if (cssData != null)
            {
                var libraryId = cssData.LibraryId;
                var data = cssData.ReadData();
                if (data != null)
                {
                    // The library ID picks the item that turns the raw data into a cross-section,
                    // using that item's local factory and the shared material conversion table.
                    var item = CssItemFactory.Create(libraryId);
                    var libpart = item.GetCrossSection(data, item.GetLocalCssFactory(), GetMaterialTable(), 1);

                    if (libpart != null)
                    {
                        if (cssData != null)
                        {
                            libpart.MPRLName = cssData.ReadLibDataShortName();
                            var dataName = cssData.ReadDataName();

                            // An empty data name falls back to the full name, so the cross-section
                            // still gets a name.
                            if (string.IsNullOrEmpty(dataName))
                            {
                                libpart.Name = cssData.ReadFullName(); ;
                            }
                            else
                            {
                                libpart.Name = dataName;
                            }
                            // The contract's ID is copied so the built cross-section can be traced
                            // back to its record.
                            libpart.Id = cssData.Id;
                        }
                                
                        return libpart;
                    }
                }
            }

            return null;
        }
        #endregion

        #region IConnItemPersitence

        /// <summary>
        /// Material factory.
        /// </summary>
        public IMaterialFactory MaterialFactory
        {
            // Set by SetWsData from the design code; name-based material lookups fail if it is
            // still null.
            get { return materialFactory; }
            set { materialFactory = value; }
        }

        /// <summary>
        /// Css factory.
        /// </summary>
        public ICssFactory CssFactory
        {
            get { return cssfactory; }
            set { cssfactory = value; }
        }

        #endregion


        #region Support methods and fields

        /// <summary>
        /// Create conversion for MDC connectionModel
        /// </summary>
        private IMaterialContainerConversionTable GetMaterialTable()
        {
            if (materialTable == null)
            {
                // Built once from the current contract's materials and reused until ResetMaterials
                // or SetWsData clears it.
                materialTable = new ConversionTableAdapter(dataWs.Materials);
            }

            return materialTable;
        }
                /// <summary>
        /// Internal method - Create material by requested type.
        /// </summary>
        /// <param name="materialType">Requested type.</param>
        /// <returns>Material.</returns>
        public IMaterial GetMaterialByType(MaterialType materialType)
        {
            // Takes the first contract material whose MPRL type matches, in the order
            // Materials.Values enumerates them.
            var mat = dataWs.Materials.Values.FirstOrDefault(m => m.IdMprl.Type == materialType);

            IMaterial ret;
            // Null is returned both when no material has that type and when the conversion table
            // has no entry for the one found.
            if (mat != null && GetMaterialTable().TryGetSMMaterial(mat.Id, out ret))
            {
                return ret;
            }

            return null;
        }

        #endregion
    }
}
