/*
 * Builds a steel connection project from a connection descriptor and returns it together with the
 * connection model read back from the connection service. The work runs in a fixed order. Shared
 * services are registered first, then the project, cross-section lookup and material provider are
 * prepared. After that, the connection service is opened several times on the current project to
 * add members and plates, then bolts and anchors, then welds, then contacts. The cross-section
 * dictionary, the material provider and the operation counter are instance state that the helper
 * methods share within one Create call, so that call must run before any of them.
 */
using CI.ApplicationSettings.PreDesign;
using CI.BasicTypes.Generic;
using CI.Common.CheckMember;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.Services.Common;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Sync;
using Connections.Model;
using ConModeler.ConnectionPlugIn;
using ConModeler.Data;
using ConModeler.DataProviderService;
using SyneLin.Common;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.Model.Interface;
using SyneLin.Connections.Properties;
using SyneLin.IdeaProject;
using SyneLin.MPRL;
using SyneLin.MprlManager;
using SyneLin.MprlService;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Material;
using SyneLin.WsBselBasicTypes.Lib;
using SyneLin.Services;
using SyneLin.WsBase;
using SyneLin.WsLib.PlugIn;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssService.LibraryEntities;
using PrideZa.ConnectionChecks;
using PrideZa.Diagnostics;
using PrideZa.Diagnostics.ExceptionHandler;
using PrideZa.OpenModelLink;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Unity;
using CssFactory = GALVENO.StructModel.Libraries.CrossSection.CssFactory;
using GeometricItems = SyneLin.GeometricItems;
using OpenModelMaterial = SyneLin.OpenModel.Material.Material;
using Point3D = CI.Geometry3D.Point3D;
using ProfileDB = SyneLin.Connections.ProfileDB;
using ProfileItem = SyneLin.Connections.Model.ProfileItem;
using Vector3D = CI.Geometry3D.Vector3D;

namespace PrideZa.OpenModelLink
{
    /// <summary>
    /// This class create PrideZa project
    /// </summary>
    partial class IdeaConProjFactory : IDisposable
    {
        /// <summary>
        /// Reset to an empty list in each Create call before the stage methods run, and shared with
        /// them as instance state.
        /// </summary>
        private List<RelationWeldFoldedPlate> RelationWeldFoldedPlates { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="designCode"></param>
        internal IdeaConProjFactory(CodeType designCode)
        {
            // The code type is kept for the whole factory, and Create copies it into both the
            // project data and the connection header.
            this.DesignCode = designCode;

            // Only the American code gets a concrete sub-code (AISC 360-16). Every other code
            // stores None, which Create then writes to the project data.
            if (designCode == CodeType.American)
            {
                this.AmericanDesignSubCode = AmericanSubcode.AISC360_16;
            }
            else
            {
                this.AmericanDesignSubCode = AmericanSubcode.None;
            }

            this.ideaLogger = IdeaDiagnostics.GetLogger("openModelLink.IdeaConProjFactory");
            
            this.ideaLogger.LogDebug("DesignCode:" + designCode.ToString());
        }

        /// <summary>
        /// The descriptor must carry a connection point. The out model is null when the descriptor
        /// has no main connection point. Otherwise it holds the model from the last service session
        /// opened in this method. The optional repository supplies the shared materials, cross
        /// sections and bolt assemblies, and also seeds the cross-section lookup.
        /// </summary>
        internal ConDataContract Create(ConnectionDescriptor conDescriptor, out SyneLin.Connections.Model.IConnectionModel connectionModel, ILibEntityRepository libEntityRepository = null)
        {
            this.ideaLogger.LogDebug("Create");

            CssFactory = new CssFactory(null, null);
            // The shared container is created only once per process, with a units provider, so
            // later Create calls reuse whatever earlier calls registered.
            if (SharedAppData.Container == null)
            {
                SharedAppData.Container = new Unity.UnityContainer();
                SyneLin.Common.UnitsProvider unitsProvider = new SyneLin.Common.UnitsProvider();

                SharedAppData.Container.RegisterInstance<SyneLin.Common.IUnitsProvider>(unitsProvider);
            }

            // The fastener factory is resolved once and then registered as an instance, so every
            // later resolve returns that same object.
            if (!SharedAppData.Container.IsRegistered<FastenerLibFactory>())
            {
                var fastenerLibFactory = SharedAppData.Container.Resolve<FastenerLibFactory>();

                SharedAppData.Container.RegisterInstance(fastenerLibFactory);
            }

            // The MPRL manager and its storage are set up for database storage only the first
            // time, and the manager is later resolved inside the first service session.
            if (!SharedAppData.Container.IsRegistered<IMprlManager>())
            {
                SyneLin.MprlModel.StorageManager.StorageManager.DefaultStorageType = SyneLin.MprlModel.StorageManager.StorageType.Database;
                IMprlManager mp = new SyneLin.MprlManager.MprlManager(SyneLin.MprlModel.StorageManager.StorageType.Database);
                SharedAppData.Container.RegisterInstance(mp);
                MprlSimpleService.InitializeDataStorage(SyneLin.MprlModel.StorageManager.StorageType.Database, null);
            }
            this.ideaLogger.LogDebug("Create - CreateDefault project");
            var project = ConDataContract.CreateDefault(DesignCode);

            // The repository's libraries are shared into the project only when it is the concrete
            // WsLibEntityRepository type. Any other repository still feeds the cross-section
            // lookup below.
            var repository = libEntityRepository as WsLibEntityRepository;

            if (repository != null)
            {
                this.ideaLogger.LogDebug("Create - shared materials crosssections and boltassemly");

                project.Material = repository.WsMaterials;
                project.CrossSection = repository.WsCrossSections;
                project.BoltAssembly = repository.WsBoltAssemblies;
            }

            project.ProjectData.CountryCode = this.DesignCode;
            project.ProjectData.AmericanSubcode = this.AmericanDesignSubCode;
            
            // Lookup keys are the profile name joined directly to the material name of the first
            // component. For example, "HEA200" with "S355" gives "HEA200S355", so one profile in
            // two materials gets two entries.
            this.CrossSections = new Dictionary<string, CssDescriptor>();
            

            if (libEntityRepository != null)
            {
                var container = libEntityRepository.GetContainer<ICrossSection>();
                if (container != null)
                {
                    foreach (var item in container)
                    {
                        CssDescriptor id = new CssDescriptor(item.Id, item);
                        // A nameless cross section falls back to its long name. On a duplicate key
                        // the first item wins, and later ones are skipped.
                        var name = item.Name != null ? item.Name : (item as CrossSection).LongName;
                        var matName = item.Components.Items[0].Material.Name;
                        if (!CrossSections.ContainsKey(name + matName))
                        {
                            CrossSections.Add(name + matName, id);
                        }
                    }
                }
            }

            // The material provider needs the project created above, because later plate and bolt
            // steps ask it for materials, and it is disposed with this factory.
            this.MatProvider = new MaterialProvider(project, this.DesignCode, repository);
            
            var conn = ConnData.Default;

            // The connection id and the node id are both taken from the connection point id. The
            // connection is stored under that id, and each service session looks it up that way.
            conn.Id = conDescriptor.ConnectionPoint.Id;
            conn.Header.Name = conDescriptor.Name;
            conn.Header.DesignCode = DesignCode;
            conn.Header.NodeId = conDescriptor.ConnectionPoint.Id;
            if (DesignCode == CodeType.American)
            {
                conn.Header.DesignSubcode = this.AmericanDesignSubCode;
            }

            // The beam and operation counters restart at 1 on every Create call, so ids are unique
            // only within one project.
            this.CurrentBeamId = 1;
            this.OperationId = 1;
            this.BeamShorteningInx = this.CurrentBeamId;

            var serviceCallbackImpl = new WsServiceCallbackImpl();
            project.Connections.Add(conn.Id, conn);

            // Without a main connection point no geometry can be placed relative to it, so the
            // project is returned with only the empty connection and no model.
            if (conDescriptor.MainConnectionPoint == null)
            {
                connectionModel = null;
                return project;
            }
            
            // get the model
            using (ConDataProviderService conService = new ConDataProviderService(serviceCallbackImpl, null))
            {
                IWsService wsService = conService;
                // The project is serialized into the init data at this point. Because of that,
                // each session below starts from the project as the previous stages left it.
                var serviceInitData = new SyneLin.Services.WsServiceInitData<ConDataContract>
                {
                    AppName = "Con",
                    SubApp = "con",
                    RequiredCulture = "en",
                    ServiceInitData = project
                };

                byte[] openRes = null;
                wsService.BeginOpenService(DataSerializer<WsServiceInitData<ConDataContract>>.WriteBIN(serviceInitData), (res) =>
                {
                    openRes = wsService.EndOpenService(res);
                }, null);

                IConnectionEditorContext context;
                // The model and editor context are fetched by the header's connection id, and the
                // context then feeds the command provider used by the stage methods.
                conService.GetModel(project.Connections[conn.Id].Header.ConnectionID, out connectionModel, out context);

                IPDSettings preDesignSettings = conService?.PreDesignService?.PreDesignSettings;
                // Rounding falls back to NoValue when the service exposes no pre-design settings.
                PreferredRounding preferredRounding = preDesignSettings != null ? preDesignSettings.PreferredRounding : PreferredRounding.NoValue;
                SelfConnectionEditorContextProvider provider = new SelfConnectionEditorContextProvider(context.DataWs, context.ConnectionModel, preferredRounding);

                var matManagrer = SharedAppData.Container.Resolve<IMprlManager>();

                this.FoldedCutPlates = new Dictionary<double, GeneralPlateData>();

                this.RelationWeldFoldedPlates = new List<RelationWeldFoldedPlate>();

                this.ideaLogger.LogDebug("Create - AddBeamsInConnection");

                // Members come first, followed by plates, folded plates, solids and cuts, all in
                // one session that shares the same provider and MPRL manager.
                AddBeamsInConnection(conDescriptor, project, conn, provider);
                
                this.ideaLogger.LogDebug("Create - AddAddedBeamsInConnection");

                AddAddedBeamsInConnection(conDescriptor, project, conn, matManagrer, provider);
                
                this.ideaLogger.LogDebug("Create - AddPlatesInConnection");

                AddPlatesInConnection(conDescriptor, conn, matManagrer, provider);
                
                this.ideaLogger.LogDebug("Create - AddFoldedPlates");

                AddFoldedPlates(conDescriptor, conn, matManagrer, provider);
                
                this.ideaLogger.LogDebug("Create - AddSolidInConnection");

                AddSolidInConnection(conDescriptor, project, conn, matManagrer, provider); 

                this.ideaLogger.LogDebug("Create - AddCutBeamByBeam");

                AddCutBeamByBeam(conDescriptor, project, conn, provider);
            }
            
            // Weld descriptors are added to the descriptor between the member stage and the bolt
            // stage, which means they exist before any later session reads it.
            ConnectionDescriptorFactory.AddWeldDescriptors(conDescriptor);

            //add bolts --------------------------------------------------
            using (ConDataProviderService conService = new ConDataProviderService(serviceCallbackImpl, null))
            {
                IWsService wsService = conService;
                var serviceInitData = new SyneLin.Services.WsServiceInitData<ConDataContract>
                {
                    AppName = "Con",
                    SubApp = "con",
                    RequiredCulture = "en",
                    ServiceInitData = project
                };

                byte[] openRes = null;
                wsService.BeginOpenService(DataSerializer<WsServiceInitData<ConDataContract>>.WriteBIN(serviceInitData), (res) =>
                {
                    openRes = wsService.EndOpenService(res);
                }, null);

                IConnectionEditorContext context;
                conService.GetModel(project.Connections[conn.Id].Header.ConnectionID, out connectionModel, out context);

                IPDSettings preDesignSettings = conService?.PreDesignService?.PreDesignSettings;
                PreferredRounding preferredRounding = preDesignSettings != null ? preDesignSettings.PreferredRounding : PreferredRounding.NoValue;
                SelfConnectionEditorContextProvider aw = new SelfConnectionEditorContextProvider(context.DataWs, context.ConnectionModel, preferredRounding);
                // The connection model from this session is passed on, so that bolt and anchor
                // commands can refer to its parts.
                ResolveBoltsAndWelds(conDescriptor, project, conn, aw, connectionModel);
            }
            //-------------------------
            using (ConDataProviderService conService = new ConDataProviderService(serviceCallbackImpl, null))
            {
                IWsService wsService = conService;
                var serviceInitData = new SyneLin.Services.WsServiceInitData<ConDataContract>
                {
                    AppName = "Con",
                    SubApp = "con",
                    RequiredCulture = "en",
                    ServiceInitData = project
                };

                byte[] openRes = null;
                wsService.BeginOpenService(DataSerializer<WsServiceInitData<ConDataContract>>.WriteBIN(serviceInitData), (res) =>
                {
                    openRes = wsService.EndOpenService(res);
                }, null);

                IConnectionEditorContext context;
                conService.GetModel(project.Connections[conn.Id].Header.ConnectionID, out connectionModel, out context);

                IPDSettings preDesignSettings = conService?.PreDesignService?.PreDesignSettings;
                PreferredRounding preferredRounding = preDesignSettings != null ? preDesignSettings.PreferredRounding : PreferredRounding.NoValue;
                SelfConnectionEditorContextProvider aw = new SelfConnectionEditorContextProvider(context.DataWs, context.ConnectionModel, preferredRounding);

                this.ideaLogger.LogDebug("Create - AddWelds");

                AddWelds(conDescriptor, conn, connectionModel, aw);
            }
            //-------------------------
            using (ConDataProviderService conService = new ConDataProviderService(serviceCallbackImpl, null))
            {
                IWsService wsService = conService;
                var serviceInitData = new SyneLin.Services.WsServiceInitData<ConDataContract>
                {
                    AppName = "Con",
                    SubApp = "con",
                    RequiredCulture = "en",
                    ServiceInitData = project
                };

                byte[] openRes = null;
                wsService.BeginOpenService(DataSerializer<WsServiceInitData<ConDataContract>>.WriteBIN(serviceInitData), (res) =>
                {
                    openRes = wsService.EndOpenService(res);
                }, null);

                IConnectionEditorContext context;
                conService.GetModel(project.Connections[conn.Id].Header.ConnectionID, out connectionModel, out context);

                IPDSettings preDesignSettings = conService?.PreDesignService?.PreDesignSettings;
                PreferredRounding preferredRounding = preDesignSettings != null ? preDesignSettings.PreferredRounding : PreferredRounding.NoValue;
                SelfConnectionEditorContextProvider aw = new SelfConnectionEditorContextProvider(context.DataWs, context.ConnectionModel, preferredRounding);
                ResolveContacts(conn, aw, connectionModel);
            }
            //-------------------------
            if (conDescriptor.OpenModel.ConnectionSetup != null)
            {
                this.ideaLogger.LogDebug("Create - Import code setup");

                using (ConDataProviderService conService = new ConDataProviderService(serviceCallbackImpl, null))
                {
                    CodeSetupFactory sf = new CodeSetupFactory(SharedAppData.Container);
                    // The code setup type is chosen by the project's own type id, and its define
                    // data is cloned as the starting setup. FromIOM then fills that data from the
                    // open model setup.
                    var codeSetupItem = SharedAppData.Container.Resolve<CodeSetupFactory>().CreateType(project.CodeSetup.TypeId);
                    codeSetupItem.CreateDefine();
                    project.CodeSetup.LibData = codeSetupItem.CreateDefine().InitData.Clone();
                    if (project.CodeSetup.LibData != null)
                    {
                        this.ideaLogger.LogDebug("Create - Import code setup FromIOM");

                        codeSetupItem.FromIOM(project.CodeSetup.LibData, conDescriptor.OpenModel.ConnectionSetup);
                    }
                }
            }
            
            this.ideaLogger.LogDebug("Create - set beam automatic len");
                        
            //just to be sure all beams are shortened in CMU
            foreach (var connection in project.Connections)
            {
                foreach (var beam in connection.Value.Beams)
                {
                    SegmentLibCmd cmd = new SegmentLibCmd(null);
                    var newData = new CreateSegmentCommandData();

                    // Each beam's data is converted to command data, changed there, and converted
                    // back, so the stored beam data comes out updated.
                    cmd.ToCM(newData, beam.Value.Data, null);

                    //we need to force shorthening in CM might be way to set that length needs to be recalculated.
                    //Zero is not a proper value as it may cause exception in calculation(Matrix) in CM
                    newData.Length = 0;
                    cmd.FromCM(beam.Value.Data, newData, null);
                }
            }

            //set the project name
            project.ProjectData.Author = conDescriptor?.OpenModel?.OriginSettings?.Author;
            // Null-conditional access leaves a field null when part of the descriptor is missing,
            // instead of throwing. The date is the local time when the project is built.
            project.ProjectData.Name = conDescriptor?.ConnectionPoint?.Name;
            project.ProjectData.Description = conDescriptor?.OpenModel?.OriginSettings?.ProjectDescription;
            project.ProjectData.Date = DateTime.Now;

            this.ideaLogger.LogDebug("Create - return project");
            return project;
        }

        /// <summary>
        /// Expects the project to already contain the members and plates, and the weld descriptors
        /// to have been added. Anchors are added after folded-plate welds, using the same material
        /// provider as the bolts.
        /// </summary>
        private void ResolveBoltsAndWelds(ConnectionDescriptor conDescriptor, ConDataContract project, ConnData connectionData, IConnectionEditorContextProvider contextProvider, IConnectionModel connectionModel)
        {
            this.ideaLogger.LogDebug("ResolveBoltsAndWelds");

            //  we need to finish the bolt asemnli before we do anything with assembly - do not remove, must be the first
            
            //VERY IMPORTANT - WE NEED TO DO bolts before welds; weld cmd resets selection in CM, when selection is reset , bolt cmd cannot be APPLIED
            this.ideaLogger.LogDebug("AddBolts");

            // Bolt materials go through the shared material provider, so they are resolved the
            // same way as plate materials.
            AddBolts(conDescriptor, project, this.MatProvider, connectionData, connectionModel, contextProvider);
            
            // welds
            this.ideaLogger.LogDebug("AddWeldsOfFoldedPlate");

            //we need to ask about the position of weld of folded plate
            AddWeldsOfFoldedPlate(connectionData, contextProvider);
            this.ideaLogger.LogDebug("AddAnchor");

            AddAnchor(conDescriptor, project, MatProvider, connectionData, connectionModel, contextProvider);
            
        }

        /// <summary>
        /// Only the contacts step runs here, inside the last service session of Create.
        /// </summary>
        private void ResolveContacts(ConnData connectionData, IConnectionEditorContextProvider contextProvider, IConnectionModel connectionModel)
        {
            this.ideaLogger.LogDebug("ResolveContacts");

            AddContacts(connectionData, connectionModel, contextProvider);
        }

        /// <summary>
        /// The lookup key is the cross section's name joined to the material name of its first
        /// component. On a hit, css is set to the stored cross section. On a miss, css is left as
        /// passed in, and the result comes from AddCssToProject without a conversion table.
        /// </summary>
        private static CssDescriptor GetCrossSection(ConDataContract project, Dictionary<string, CssDescriptor> crossSections, 
                                                    GALVENO.StructModel.Libraries.CrossSection.ICrossSection crossSection, MaterialDescriptor matDescriptor, ref ICrossSection css)
        {
            var material = matDescriptor.Material;

            var profileKey = crossSection.Name;

            CssDescriptor cssDescriptor;
            if (!crossSections.TryGetValue(profileKey + crossSection.Components.Items[0].Material.Name, out cssDescriptor))
            {
                //no cross section in connection beams

                cssDescriptor = AddCssToProject(project, crossSections, matDescriptor, crossSection, profileKey, null);
            }
            else
            {
                css = cssDescriptor.IdeaCss;
            }


            return cssDescriptor;
        }


        /// <summary>
        /// The profile comes from the start cross section of the first element of the beam's first
        /// member. When that has no name, its long name is used instead. Key building and the
        /// handling of css follow the other overload, but the conversion table is passed on for a
        /// new cross section.
        /// </summary>
        private static CssDescriptor GetCrossSection(ConDataContract project, Dictionary<string, CssDescriptor> crossSections,
                                                     IDesignMember beam, MaterialDescriptor matDescriptor,
                                                     IMaterialContainerConversionTable materiaConversionTable,
                                                     ref ICrossSection css)
        {
            var material = matDescriptor.Material;
            var member1d = (beam.Members[0] as IMember1D).Elements1D[0];

            var profileKey = member1d.CrossSectionBegin.Name != null ? member1d.CrossSectionBegin.Name : (member1d.CrossSectionBegin as CrossSection).LongName;

            CssDescriptor cssDescriptor;
            if (!crossSections.TryGetValue(profileKey + member1d.CrossSectionBegin.Components.Items[0].Material.Name, out cssDescriptor))
            {
                //no cross section in connection beams

                cssDescriptor = AddCssToProject(project, crossSections, matDescriptor, member1d.CrossSectionBegin, profileKey, materiaConversionTable);
            }
            else
            {
                css = cssDescriptor.IdeaCss;
            }

            return cssDescriptor;
        }


        /// <summary>
        /// If PrideZa does not have the profile in the database, then we need to come up with the profile
        /// Method behaviour: If the project already contains a cross section with the same name and material, its id is used.
        ///                   Otherwise a new cross section is created from the library item and added to the project.
        ///                   The returned cssDescriptor is added to the dictionary only when its key is not there yet.
        /// </summary>
        /// <param name="project"></param>
        /// <param name="crossSections"></param>
        /// <param name="matDescriptor"></param>
        /// <param name="css"></param>
        /// <param name="asProfileKey"></param>
        /// <param name="materiaConversionTable"></param>
        /// <returns></returns>
        private static CssDescriptor AddCssToProject(ConDataContract project, Dictionary<string, CssDescriptor> crossSections,
                                                     MaterialDescriptor matDescriptor, GALVENO.StructModel.Libraries.CrossSection.ICrossSection css, 
                                                     string asProfileKey, IMaterialContainerConversionTable materiaConversionTable)
        {
            // The project's cross sections are scanned in order, comparing name plus first
            // material name with the same key. Only a positive key counts as a match, because id
            // starts at -1 and any key of 0 or less is treated as not found.
            int id = -1;
            string materialName = css.Components.Items[0].Material.Name;
            foreach (var item in project.CrossSection)
            {
                var materials = item.Value.GetMaterials().ToList();
                var cssName = item.Value.Name;
                if (cssName + materials[0].Name == (asProfileKey + materialName))
                {
                    id = item.Key;
                    break;
                }
            }
            if (id > 0)
            {//When we have found css in project (Connection data) then use it
                // On a match, the existing project id is paired with the library cross section,
                // and nothing new is added to the project.
                var cssDescriptor2 = new CssDescriptor(id, css);
                if (!crossSections.ContainsKey(asProfileKey + materialName))
                {
                    crossSections.Add(asProfileKey + materialName, cssDescriptor2);
                }
                return cssDescriptor2;
            }

            // A new entry is built from the library item for this cross section's GUID. Its define
            // data is filled from the cross section, the project material id and the optional
            // conversion table, and is then validated.
            var guid = SyneLin.WsLibCssService.Lib.CssItemHelper.GetCssGUID(css);

            ICssItem cssItem = CssItemFactory.Create(guid);
            var libItemDefine = cssItem.Define();

            cssItem.UpdateCrossSection(libItemDefine.InitData, css, matDescriptor.IdeaId, materiaConversionTable);

            var validateResult = cssItem.Validate(libItemDefine.InitData);
            // The validated data takes the library name as its short name.
            validateResult.ResData.ShortName = css.Name;

            var crossSectionData = new CrossSectionData()
            {
                LibraryId = guid,
                Name = css.Name,
                LibData = validateResult.ResData,
                CssType = MaterialType.Steel
            };

            var cssDescriptor = new CssDescriptor(css.Id, css);

            // The new entry is stored in the project under the library cross section's own id, and
            // the descriptor carries that same id.
            project.CrossSection.Add(css.Id, crossSectionData);
            if (!crossSections.ContainsKey(asProfileKey + materialName))
            {
                crossSections.Add(asProfileKey + materialName, cssDescriptor);
            }

            return cssDescriptor;
        }

        internal static string GetAppTempDir()
        {
            // Resolves the SYNELIN folder under the user's local application data. The folder is
            // not created here.
            var tempDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SYNELIN");

            return tempDir;
        }
        internal static string GetAppTempWSDir()
        {
            // TempWS sits inside the same SYNELIN folder that GetAppTempDir returns.
            var tempWSDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SYNELIN", "TempWS");

            return tempWSDir;
        }

        internal static string GetProjTempDir() 
        {
            var tempWSDir = GetAppTempWSDir();
            // Each call returns a new GUID-named subfolder path, so two projects never share a
            // temp path. The folder is not created here.
            var projTempDir = Path.Combine(tempWSDir, Guid.NewGuid().ToString());

            return projTempDir;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the material provider is released. The disposed flag makes repeated calls do
        /// nothing, and with disposing false only the flag is set.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    if (this.MatProvider != null)
                    {
                        this.MatProvider.Dispose();
                        this.MatProvider = null;
                    }
                }

                this.disposed = true;
            }
        }
        /// <summary>
        /// Turns each non-negative plate into a general-plate command with a custom shape,
        /// appending it to the connection's operations under the running operation id. It also
        /// records the mapping from the plate's original model id to that operation id in the
        /// descriptor.
        /// </summary>
        private void AddPlatesInConnection(ConnectionDescriptor conDescriptor, ConnData connectionData, IMprlManager mprl, IConnectionEditorContextProvider contextProvider = null)
        {
            // The part counter advances only for plates that are added, so the default names run
            // "Plate 1", "Plate 2" and so on, skipping negative objects.
            var partId = 1;
            foreach (var plateDesc in conDescriptor.Plates)
            {
                if (!plateDesc.Plate.IsNegativeObject)
                {
                    GeneralPlateLibCmd cmd = new GeneralPlateLibCmd(contextProvider);
                    var generalPlateData = new GeneralPlateData();

                    // The plate origin is stored relative to the main connection point. For
                    // example, a plate at (1, 2, 0) with the main point at (1, 0, 0) gets origin
                    // (0, 2, 0).
                    var origin = new Point3D(plateDesc.Plate.Origin.X,
                                             plateDesc.Plate.Origin.Y,
                                             plateDesc.Plate.Origin.Z) - conDescriptor.MainConnectionPoint;

                    // The coordinate system is a flat list of twelve values: the origin, then the
                    // X, Y and Z axes, each as x, y, z.
                    var cs = new List<double>(12)
                {
                    origin.DirectionX,
                    origin.DirectionY,
                    origin.DirectionZ,

                    plateDesc.Plate.AxisX.X,
                    plateDesc.Plate.AxisX.Y,
                    plateDesc.Plate.AxisX.Z,

                    plateDesc.Plate.AxisY.X,
                    plateDesc.Plate.AxisY.Y,
                    plateDesc.Plate.AxisY.Z,

                    plateDesc.Plate.AxisZ.X,
                    plateDesc.Plate.AxisZ.Y,
                    plateDesc.Plate.AxisZ.Z,
                };
                    var region2d = GeometricItems.PolylineHelper.RegionFromString(plateDesc.Plate.Region);

                    // The material is resolved through the shared provider, and the plate refers
                    // to it as "#" followed by its project id.
                    var matDesc = MatProvider.GetSteelMaterial((OpenModelMaterial)plateDesc.Material, mprl, MaterialType.Steel);
                    generalPlateData.CustomGeometry = region2d;
                    generalPlateData.PlateMaterialName = "#" + matDesc.IdeaId;
                    generalPlateData.Shape = PlateShapeCode.Custom;
                    generalPlateData.Thickness = plateDesc.Plate.Thickness;
                    generalPlateData.LocRelatedTo = PlateRelatedTo.PlaneXZ;
                    generalPlateData.CoordSystem = cs;
                    // A single shape entry of part type Main is added to describe the custom
                    // plate.
                    generalPlateData.ShapeData = new System.Collections.Generic.List<SyneLin.Connections.Data.PlateEditor.PlateEditorData>();
                    var plateData = SyneLin.Connections.Data.PlateEditor.PlateEditorData.Default;
                    plateData.PartType = SyneLin.Connections.Data.PlateEditor.PartType.Main;
                    generalPlateData.ShapeData.Add(plateData);

                    generalPlateData.OriginalModelId = plateDesc.Plate.OriginalModelId;
                    // The command's default library data is filled from the plate data, and that
                    // library data becomes the operation's payload.
                    var libData = cmd.GetDefaultLibData();
                    cmd.FromCM(libData, generalPlateData);

                    var op = OpCommandData.Default;
                    op.Data = libData;
                    op.CommandId = ConnectionCmdTypes.GeneralPlateCommandGuid;
                    op.Id = this.OperationId;
                    // A blank plate name is replaced by the localized "Plate" label and the part
                    // counter.
                    op.Name = string.IsNullOrWhiteSpace(plateDesc.Plate.Name) ? string.Format("{0} {1}", Resources.Plate, partId) : plateDesc.Plate.Name;

                    // The operation id both keys the operation and is stored in the plate id map,
                    // and it is incremented only after both have been recorded.
                    connectionData.OpCommands.Add(this.OperationId, op);
                    conDescriptor.PltIdMap.Add(plateDesc.Plate.OriginalModelId, this.OperationId);
                    this.ideaLogger.LogDebug("Added " + op.Name);
                    this.OperationId++;
                    partId++;

                }
            }
        }
    }
}
