/*
 * Turns one connection point of an open model, together with its results, into a connection
 * project data contract and writes that contract to a project file. ImportAndStore calls Import,
 * records a telemetry event for each connection when an app name is given and the target file does
 * not exist yet, and then writes the file. Import first builds a structural model through
 * GenerateStructureModel, derives a connection descriptor and topology from it, and then creates
 * the contract and fills in results. Each step that changes a structural model runs between
 * BeginTransaction and EndTransaction, with Commit in a finally block. Errors raised while the
 * contract is being created are logged, and Import then returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO;
using CI.DataModel;
using GALVENO.Services.Common;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using ConModeler.Data;
using ConModeler.DataProviderService;
using SyneLin;
using SyneLin.BimToConnections.Service;
using SyneLin.Connections.Model;
using SyneLin.Connections.Topology;
using SyneLin.ConnectionHelper;
using SyneLin.MprlManager;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Result;
using SyneLin.WsLibCssService;
using SyneLin.IdeaProject;
using PrideZa.Diagnostics;

namespace PrideZa.OpenModelLink
{
    /// <summary>
    ///     Class for raw import from openmodel
    /// </summary>
    public class OpenModelLink
    {
        /// <summary>
        /// The logger is created once per instance under the name "openModelLink" and is shared by
        /// all methods.
        /// </summary>
        private IIdeaLogger ideaLogger;

        public OpenModelLink()
        {
            ideaLogger = IdeaDiagnostics.GetLogger("openModelLink", default(LoggerCreationOptions));
        }

        /// <summary>
        /// Reads the repository, project info and service model from projectCCM, so projectCCM must
        /// not be null here. When Import returns null, nothing is written.
        /// </summary>
        public void ImportAndStore(
            OpenModel openModel,
            OpenModelResult openModelResult,
            string projectPath,
            int modelIndex,
            IIdeaProject projectCCM,
            string appName)
        {
            ILibEntityRepository repo = projectCCM.LibraryEntityRepository;
            ideaLogger.LogDebug($"ImportAndStore projectPath:{projectPath} modelIndex:{modelIndex} appName{appName}");
            ConDataContract dataContract = Import(openModel, openModelResult, modelIndex, repo, projectCCM.ProjectInfo.DesignSubcode, projectCCM);
            if (dataContract == null)
            {
                ideaLogger.LogDebug($"ConDataContract are null");
                return;
            }

            // The temp directory is always passed to WriteProjToFile, but it is only created here
            // inside the telemetry branch.
            string projTempDir = IdeaConProjFactory.GetProjTempDir();
           
            if (!string.IsNullOrEmpty(appName))
            {
                // Telemetry runs only when appName is non-empty and projectPath does not exist
                // yet, so re-saving an existing project records no import events.
                if (!System.IO.File.Exists(projectPath))
                {
                    System.IO.Directory.CreateDirectory(projTempDir);

                    ProjItemsTelemetryStorage telemetryStorage = new ProjItemsTelemetryStorage(
                    new TelemetryFileStreamProvider(System.IO.Path.Combine(projTempDir, ProjItemsTelemetryStorage.TelemetryFileName)));
                    ProjectTelemetryLogger telemetryLogger = new ProjectTelemetryLogger(null);
                    IProjItemTelemetryReporter telemetryReporter = new ProjItemTelemetryReporter(telemetryStorage, telemetryLogger);

                    // Each connection in the contract produces one import event, keyed by its
                    // connection ID and design code as strings.
                    foreach (var connPair in dataContract.Connections)
                    {
                        telemetryReporter.Import(connPair.Value.Header.ConnectionID.ToString(),
                            ProjectType.Conn,
                            connPair.Value.Header.DesignCode.ToString(),
                            appName);
                    }
                }
            }

            ConProjectTools.WriteProjToFile(dataContract, projTempDir, projectPath, true, appName);
            ideaLogger.LogDebug("WriteProjToFile done");

        }

        /// <summary>
        ///     load calculation model
        /// </summary>
        private IServiceInputParam GenerateStructureModel(OpenModel openModel, OpenModelResult openModelResults)
        {
            //open alibrary connection
            ideaLogger.LogDebug("GenerateStructureModel");
            // The wizard and the app start are switched off. The design code comes from the open
            // model's country code. ExportAllLinearCombination is not set here, so its default
            // value decides EvaluateCriticalEffects later in this method.
            var importSetting = new IdeaConImportSettings
            {
                UseWizard = false,
                OnePageWizard = false,
                StartPrideZaApp = false,
                CanChangeDesignCodeInWizard = false,
                DesignCode = openModel.OriginSettings.CountryCode.ToString()
            };

            // The same MprlManager feeds model generation and, later, the material rewrite from
            // the database.
            var mprlManager = new MprlManager();
            var connPr = new SyneLin.IdeaProject(mprlManager);

            ideaLogger.LogDebug("GenerateStructureModel SyneLin.ConnectionHelper.ConnectionHelp.GenerateStructureModel");
            var serviceInputParam = ConnectionHelp.GenerateStructureModel(mprlManager, connPr, openModel, openModelResults, importSetting);

            // In the finally block the model is committed and the transaction ended even if a step
            // throws; the exception still reaches the caller.
            serviceInputParam.StructuralModel.ContainerStorage.BeginTransaction();

            try
            {
                var sm = serviceInputParam.StructuralModel;

                //temporary fix for not created design members in model
                ideaLogger.LogDebug($"GenerateStructureModel GetContainer CI.Common.CheckMember.IDesignMember");
                IContainer<CI.Common.CheckMember.IDesignMember> designMemberContainer =
               sm.ContainerStorage.GetContainer<CI.Common.CheckMember.IDesignMember>();

                ideaLogger.LogDebug("GenerateStructureModel container CI.Common.CheckMember.IDesignMember GetElements");
                var designMemberElements = designMemberContainer.GetElements();
                // Design members are created only when the model has none. In that case one is
                // made per 1D member and committed, so 3 members with 0 design members end up with
                // 3 design members.
                if (designMemberElements.Count == 0)
                {
                    ideaLogger.LogDebug($"GenerateStructureModel container CI.Common.CheckMember.IDesignMember Elements:{designMemberElements.Count}");
                    var container = sm.ContainerStorage.GetContainer<IMember1D>();
                    var elements = container.GetElements();
                    foreach (var element in elements)
                    {
                        ideaLogger.LogDebug($"GenerateStructureModel CreateDesignMember{element.Key}");
                        sm.CheckStructMemberFactory.CreateDesignMember(element.Key).AddMember(element.Value, sm.ContainerStorage);
                    }
                    sm.Commit();
                }

                // RewriteMaterial
                foreach (IMaterial material in sm.ContainerStorage.GetContainer<IMaterial>())
                {
                    // Parsed again for each material; Enum.Parse throws if the adapted code does
                    // not match a GALVENO.CountryCode name.
                    GALVENO.CountryCode countryCode =
                        (GALVENO.CountryCode)Enum.Parse(typeof(GALVENO.CountryCode), CountryCodeAdapter.CountryCodeAdapt(openModel.OriginSettings.CountryCode));

                    // Order per material: rewrite from the database, notify changes, then
                    // overwrite a steel material from every open-model steel entry whose Name
                    // matches, applying each match in turn.
                    MaterialProvider.TryRewriteMaterialFromDB(mprlManager, material, countryCode);

                    // notify all changes
                    material.NotifyAllChanges();

                    if (material is IMatSteel steelMaterial)
                    {
                        foreach (SyneLin.OpenModel.Material.MatSteel matSteel in openModel.MatSteel)
                        {
                            if (matSteel.Name == steelMaterial.Name)
                            {
                                ideaLogger.LogDebug($"GenerateStructureModel TryRewriteMaterial{steelMaterial.Name}");
                                MaterialProvider.TryRewriteMaterial(steelMaterial, matSteel);
                            }
                        }
                    }
                }

                IResultClass resultClass = new CI.Common.ResultClassProviderData(sm)
                    .GetResultsClass(TypeResultsClass.ResultsClass);

                // When no result class is found, the step is skipped.
                if (resultClass != null)
                {
                    // Critical effects are evaluated only when not all linear combinations are
                    // exported.
                    resultClass.EvaluateCriticalEffects = !importSetting.ExportAllLinearCombination;
                    resultClass.Modify();
                }
                sm.Commit();
            }
            finally
            {
                // On success this Commit runs again after the Commit at the end of the try block.
                serviceInputParam.StructuralModel.Commit();
                serviceInputParam.StructuralModel.ContainerStorage.EndTransaction();
            }
            ideaLogger.LogDebug("GenerateStructureModel return serviceInputParam");
            return serviceInputParam;
        }


        /// <summary>
        /// Returns null when the provider gives no descriptor for the connection point.
        /// </summary>
        private IConnectionTopology GetConnectionTopology(OpenModel openModel, int modelIndex, IServiceInputParam serviceInputParam)
        {
            ideaLogger.LogDebug("GetConnectionTopology");
            //prepare and set connection GUI data 
            IConDescriptorProvider descriptorProvider = new ConDescriptorProviderSM(serviceInputParam);


            //create4 connection descriptors
            ideaLogger.LogDebug("GetConnectionTopology - GetConnectionDescriptor");
            // modelIndex is a position in openModel.ConnectionPoint, and the Id of that entry is
            // what the provider looks up.
            descriptorProvider.GetConnectionDescriptor(openModel.ConnectionPoint[modelIndex].Id, out var conDescriptor, out _);
            ideaLogger.LogDebug("GetConnectionTopology - GetTopology");
            return conDescriptor?.GetTopology();
        }

        /// <summary>
        ///     Execute transformation
        /// </summary>
        /// <param name="openModel">PrideZa model file</param>
        /// <param name="openModelResult">PrideZa model results file</param>
        /// <param name="modelIndex">connection id</param>
        /// <param name="libEntityRepository">Library entit repository</param>
        /// <param name="designSubcode">AISC design subcode</param>
        /// <param name="projectCCM">Idea project</param>
        /// <returns></returns>
        public ConDataContract Import(
           OpenModel openModel,
           OpenModelResult openModelResult,
           int modelIndex = 0,
           ILibEntityRepository libEntityRepository = null,
           AmericanSubcode designSubcode = default(AmericanSubcode),
           IIdeaProject projectCCM = null)
        {
            ideaLogger.LogDebug("Import");

            IConnectionModel connModel = null;

            //create connection descriptor
            var connDescrFactory = new ConnectionDescriptorFactory();

            ideaLogger.LogDebug("Import - GenerateStructureModel");
            // The structural model, descriptor and topology are built before the try block, so a
            // failure here reaches the caller instead of turning into a null result.
            IServiceInputParam serviceInputParam = GenerateStructureModel(openModel, openModelResult);

            ideaLogger.LogDebug("Import - ConnectionDescriptor Create");
            var conDescriptor = connDescrFactory.Create(openModel, modelIndex, serviceInputParam);

            ideaLogger.LogDebug("Import - GetConnectionTopology");
            IConnectionTopology topology = GetConnectionTopology(openModel, modelIndex, serviceInputParam);

            ConDataContract conDataContract = null;
            try
            {
                // The finally block below commits, ends this transaction and closes the opened
                // project, whether contract creation succeeds or fails.
                serviceInputParam.StructuralModel.ContainerStorage.BeginTransaction();

                // The adapted country code must match a CodeType name; otherwise Enum.Parse
                // throws, and the catch block turns that into a null result.
                CodeType codeType = (CodeType)Enum.Parse(typeof(CodeType),
                    CountryCodeAdapter.CountryCodeAdapt(
                        openModel.OriginSettings.CountryCode));

                ideaLogger.LogDebug("Import - create IdeaConProjFactory");
                IdeaConProjFactory ideaConProjFactory = new IdeaConProjFactory(codeType);

                // The factory's American subcode is replaced only when a non-default subcode was
                // passed.
                if (designSubcode != default(AmericanSubcode))
                {
                    ideaConProjFactory.AmericanDesignSubCode = designSubcode;
                }

                ideaLogger.LogDebug("Import - IdeaConProjFactory Create");
                // connModel is produced here and is needed by FillDataContract below.
                conDataContract = ideaConProjFactory.Create(conDescriptor, out connModel, libEntityRepository);

                if (serviceInputParam != null)
                {
                    ideaLogger.LogDebug("Import - PrepareCheckResultClasses");
                    CI.Common.ResultClassCreator.PrepareCheckResultClasses(serviceInputParam,true,"IDEA_Wizard");

                    IContainer<IResultClass> resultClassContainer;
                    // After the check result classes are prepared, every existing result class is
                    // set to skip critical effects. This replaces the value chosen in
                    // GenerateStructureModel.
                    if (serviceInputParam.StructuralModel.ContainerStorage.TryGetContainer(out resultClassContainer) && resultClassContainer.Count > 0)
                    {
                        foreach (KeyValuePair<int, IResultClass> rc in resultClassContainer.GetElements())
                        {
                            rc.Value.EvaluateCriticalEffects = false;
                            rc.Value.Modify();
                        }
                    }

                    IdeaConProjFactoryResults ideaConProjFactoryResults = new IdeaConProjFactoryResults();

                    ideaLogger.LogDebug("Import - IdeaConProjFactoryResults FillDataContract");
                    ideaConProjFactoryResults.FillDataContract(conDataContract, serviceInputParam, connModel, topology, conDescriptor);

                }

                // CheckEquilibrium is copied from the origin settings to every connection header
                // in the contract.
                foreach (var item in conDataContract.Connections)
                {
                    ideaLogger.LogDebug($"Import - set CheckEquilibrium connection{item.Value.Header.Name} set CheckEquilibrium value {openModel.OriginSettings.CheckEquilibrium}");
                    item.Value.Header.CheckEquilibrium = openModel.OriginSettings.CheckEquilibrium;
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, so the caller receives null.
                ideaLogger.LogError($"Import - Error " + ex.Message, ex);
                conDataContract = null;
            }
            finally
            {
                serviceInputParam.StructuralModel.Commit();
                serviceInputParam.StructuralModel.ContainerStorage.EndTransaction();

                // The generated project is closed before the projectCCM step, so that step touches
                // only projectCCM's own model.
                IdeaProjectTools.CloseOpenedProject(serviceInputParam, true);
            }

            //CCM project is open and can be used inside macro 
            if (projectCCM != null)
            {
                projectCCM.ServiceInputParam.StructuralModel.ContainerStorage.BeginTransaction();
                try
                {
                    IStructuralModel sm = projectCCM.ServiceInputParam.StructuralModel;
                    foreach (IConnectionPoint connectionPoint in sm.ContainerStorage.GetContainer<IConnectionPoint>())
                    {
                        foreach (IConnectedMember connectedMember in connectionPoint.ConnectedMembers)
                        {
                            // Find returns the first beam whose Beam.Id equals the design member
                            // id. Connected members without a matching beam keep their current
                            // IsContinuous value.
                            BeamDescriptor beam = conDescriptor.Beams.Find(b => b.Beam.Id == connectedMember.DesignMember.Id);
                            if (beam != null)
                            {
                                connectedMember.IsContinuous = beam.IsContinuous;
                            }
                        }
                    }

                    sm.Commit();
                }
                finally
                {
                    // Commit and EndTransaction run here even if updating a member throws.
                    projectCCM.ServiceInputParam.StructuralModel.Commit();
                    projectCCM.ServiceInputParam.StructuralModel.ContainerStorage.EndTransaction();
                }
            }

            ideaLogger.LogDebug("Import - return ConDataContract");
            return conDataContract;
        }
    }
}
