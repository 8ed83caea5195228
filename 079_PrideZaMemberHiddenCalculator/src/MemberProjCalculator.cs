/*
 * Opens a project from a path, then runs a member-by-member calculation for one substructure
 * inside a storage transaction, and lets another caller cancel the run in progress. OpenProject
 * must come before Calculate and CloseProject, because both read Project. Calculate reads the
 * calculation settings, falling back to defaults when none are found. It then builds a material
 * factory and a steel structure model from the substructure's geometry, its loading and the
 * connection commands of its design members, and passes these to the calculation service. The
 * cancellation object is held in a field only while Calculate runs, and that field is how Cancel
 * reaches it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using GALVENO.StructModel.Structure;
using SyneLin.Connections.Data;
using SyneLin.Connections.Structure;
using SyneLin.ConnectionBuilder;
using SyneLin;
using SyneLin.MPRL;
using PrideZa.AppAutomation;
using PrideZa.Diagnostics;
using PrideZa.Plugin;
using PrideZa.Structure.Services;
using PrideZa.Structure.Services.CalculationSettings;
using SingletonHolders;

namespace PrideZa.MemberHiddenCalculator;

/// <summary>
/// Holds at most one open project at a time; the injected factories and config serve
/// OpenProjectInternal, while the builder, material library and calculation service serve
/// Calculate.
/// </summary>
public class MemberProjCalculator : IMemberHiddenCheck, IDisposable
{
    private readonly ILibEntityReposFactory liblib;
    private readonly IMprlManager materialFactoryService;
    private readonly IProjectFactory projectFactory;
    private readonly IApplicationConfig appConfig;
    private readonly ICalculationService calculationService;
    private IIdeaLogger logger = LogManager.CreateLoggerForClasses();
    /// <summary>
    /// Non-null only from the start of a Calculate run until its outer finally; Cancel reads it
    /// from outside the run.
    /// </summary>
    private CalculationCancellation? calculationCancellation;
    private IIdeaProject? project;

    public MemberProjCalculator(IMprlManager mprl, IProjectFactory ideaProjectFactory,
        ILibEntityReposFactory entityRepositoryFactory, IApplicationConfig appConfig,
        IModelBuilderService<ISubStructure, ISubStructureGeometry, ISubStructureLoading, object, object>
            memberModelBuilder, ICalculationService calculationService)
    {
        this.appConfig = appConfig;
        materialFactoryService = mprl;
        projectFactory = ideaProjectFactory;
        liblib = entityRepositoryFactory;
        MemberModelBuilder = memberModelBuilder;
        this.calculationService = calculationService;
    }

    /// <summary>
    /// Gets or sets project.
    /// </summary>
    public IIdeaProject? Project
    {
        get => project;
        set => project = value;
    }

    private IModelBuilderService<ISubStructure, ISubStructureGeometry, ISubStructureLoading, object, object>?
        MemberModelBuilder { get; set; }

    /// <summary>
    /// Runs the calculation for the specified substructure.
    /// </summary>
    /// <param name="subStructureId">Substructure ID.</param>
    /// <returns>Result of the calculation.</returns>
    public string Calculate(int subStructureId)
    {
        // Storage is read before logging and before a cancellation object exists, so an exception
        // here leaves calculationCancellation unchanged.
        var containerStore = Project.Project.SMemberProject.Storage;
        logger.Info("Calculate for SubStructure {0}", subStructureId);
        // A new cancellation object is made for each run and published before the transaction
        // starts, so Cancel also works while the model is still being built.
        calculationCancellation = new CalculationCancellation();
        try
        {
            containerStore.BeginTransaction();
            try
            {
                var substructure = containerStore
                    .GetContainer<ISubStructure>()
                    .Get(subStructureId);

                var geometry = substructure.Geometry;
                var loading = substructure.Loading;
                // When no settings are read for the project locations, defaults are built, with
                // connection recognition tied to the project's library CsLibCounty value.
                var calculationSetting = CalculationSettingsReader.Read(Project.GetLocations());
                if (calculationSetting == null)
                {
                    calculationSetting = new CalculationSettings();
                    calculationSetting.Setup = new CalculationSetup();
                    calculationSetting.ConnectionRecognition = new ConnectionRecognitionSetting(Project.ProjectInfo.CsLibCounty);
                }

                var materialFactory = new SMemberMaterialFactory(Project.ProjectInfo.CsLibCounty, null, materialFactoryService).CreateMaterialFactory();

                var builderParams = new StructModelContext(Project.Project.SMemberProject.Storage, materialFactory);
                builderParams.CalculationSettingsReader = calculationSetting.Readers.CalculationSettingsReader;
                builderParams.ConnectionRecognitionSettingsReader = calculationSetting.Readers.ConnectionRecognitionSettingsReader;
                var structModelContext = builderParams;
                // Only operations whose Id belongs to a design member of this substructure are
                // kept, so the dictionary below is keyed by design member Id.
                var operations = GetOperations(containerStore, substructure);
                // Each entry keeps only the ConnectionCmdData operations, keyed by command Id; for
                // example, member 5 with operations [cmd 1, another kind, cmd 2] maps to 5 → {1,
                // 2}. A repeated member or command Id makes ToDictionary throw, which reaches the
                // catch below.
                var connectionPropDatas = operations.ToDictionary(c => c.Id, c =>
                {
                    var connectionPropData = new ConnectionPropData();
                    connectionPropData.ConnectionCmdDatas = c.Operations.OfType<ConnectionCmdData>().ToDictionary(cmd => cmd.Id, cmd => cmd);
                    return connectionPropData;
                });
                var modelBuilderParam = new SteelMemberModelBuilderParam();
                modelBuilderParam.StructureContext = structModelContext;
                modelBuilderParam.ConnectionProps = connectionPropDatas;
                // Member build-ups are included in the model, but they are not intersected with
                // each other.
                modelBuilderParam.IncludeMembersBuildUp = true;
                modelBuilderParam.IntersectBuildUps = false;

                // The `as` cast gives null when the builder returns a model that is not a
                // SteelStructureModel, and that null is then passed on as SMModel.
                var smStructureModel = MemberModelBuilder.Build(Project, substructure, geometry, loading, modelBuilderParam) as SteelStructureModel;

                var parameters = new CalculationParameters();
                parameters.SetModelFilename(null);
                parameters.AccuracyAngle = null;
                parameters.AccuracyPoint = null;
                parameters.FeModel = null;
                parameters.Cancellation = calculationCancellation;
                parameters.SolverAnalysisType = AnalysisModel.SolverAnalysisType.MemberByMember;
                parameters.CalculationSettings = calculationSetting;
                parameters.SMModel = smStructureModel;
                // Limits the analysis to the substructures that the settings list for this
                // subStructureId.
                parameters.AnalyzeSubStrutures = CalculationSettingsReader.ReadSubStructures(Project.GetLocations(), subStructureId);

                // PrepareCalculation and Calculate run synchronously on this thread, so Cancel can
                // only take effect from another thread.
                calculationService.PrepareCalculation(parameters).Calculate();

                logger.Info("Calculate for SubStructure. End. {0}", subStructureId);
            }
            catch (Exception e)
            {
                // Failures are logged and rethrown, so a failed or cancelled run does not return
                // the result text of a successful one.
                logger.Error(e);
                throw;
            }
            finally
            {
                // The storage index is cleared whether the run succeeds or throws, before the
                // cancellation field is reset.
                containerStore.ClearIndex();
            }
        }
        finally
        {
            // Resetting the field here means a Cancel call after the run has ended does nothing.
            calculationCancellation = null;
        }

        logger.Info("Calculate finished");
        return "{\"HiddenMembers\":[]}";
    }

    public void Cancel()
    {
        try
        {
            // The field is copied to a local so that Calculate nulling it between the check and
            // DoCancel cannot cause a null dereference.
            var cancellation = calculationCancellation;
            if (cancellation != null)
            {
                logger.Debug("Cancel Calculate");
                logger.Info("Cancel Calculate. End");
                cancellation.DoCancel();
            }
        }
        catch (Exception e)
        {
            logger.Error(e);
            throw;
        }
    }

    /// <summary>
    /// Returns an empty list when the storage has no container of design member operations;
    /// otherwise it keeps the entries whose Id appears in the substructure's design member Ids.
    /// </summary>
    private static List<IDesignMemberOperations> GetOperations(IContainerStorage container, ISubStructure substructure)
    {
        if (!container.TryGetContainer<IDesignMemberOperations>(out var operationsContainer))
        {
            return new List<IDesignMemberOperations>();
        }

        var memberIds = substructure.Geometry.DesignMembers.Select(e => e.Id).ToArray();
        return operationsContainer.Where(cd => memberIds.Contains(cd.Id)).ToList();
    }

    /// <summary>
    /// Closes project.
    /// </summary>
    public void CloseProject()
    {
        logger.Info("Close Project");
        try
        {
            // The field is cleared only after Dispose returns, so if Dispose throws, the reference
            // stays in place and the exception is rethrown.
            Project.Dispose();
            project = null;
        }
        catch (Exception e)
        {
            logger.Error(e);
            throw;
        }
    }

    /// <summary>
    /// Opens project.
    /// </summary>
    /// <param name="projectLocation">Project location.</param>
    public void OpenProject(string projectLocation)
    {
        logger.Info("Open Project {0}", projectLocation);
        try
        {
            project = OpenProjectInternal(projectLocation);
        }
        catch (Exception e)
        {
            logger.Error(e);
            throw;
        }
    }

    /// <summary>
    /// The order of steps matters: the path is set first, then the project info is read from it,
    /// the app config is applied, and the library repository is created for that location and
    /// county. Only after that is the project created and opened, and ProjectInfo is assigned last.
    /// </summary>
    private IIdeaProject OpenProjectInternal(string path)
    {
        var locationInfo = new ProjectLocationInfo();
        locationInfo.SetProjectPath(path, null);
        var projectInfo = locationInfo.GetProjectInfo();
        locationInfo.AppConfig(appConfig, projectInfo);
        var entityRepository =
            liblib.Create(locationInfo.GetLibraryLocation(), projectInfo.CsLibCounty);
        var project = projectFactory.Create(locationInfo.GetLibEntityRepositoryStore(), entityRepository);
        project.OpenProject(locationInfo);
        project.ProjectInfo = projectInfo;
        return project;
    }

    private bool disposed;

    protected virtual void Dispose(bool disposing)
    {
        // The flag makes repeated Dispose calls after the first do nothing.
        if (!disposed)
        {
            disposed = true;
        }
    }

    public void Dispose()
    {
        Dispose(disposing: true);
    }
}
