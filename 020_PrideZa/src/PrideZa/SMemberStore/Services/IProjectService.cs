using System.IO;
using SyneLin;
using PrideZa.Structure.Results;
using PrideZa.Structure.Services.CalculationSettings;
using PrideZa.Structure.Presentation;

namespace PrideZa.SMemberStore.Services;

public interface IProjectService
{
    /// <summary>
    /// Parses a project from the given directory.
    /// </summary>
    /// <param name="projectDir">The path to the directory containing the project.</param>
    /// <returns>The project.</returns>
    IIdeaProject Open(string projectDir);

    /// <summary>
    /// Same as Open, but the structural model is read from the given stream.
    /// </summary>
    IIdeaProject OpenFromStream(string projectDir, Stream structModelStream);

    /// <summary>
    /// Saves the given project.
    /// </summary>
    /// <param name="project">The project to be saved.</param>
    void Save(IIdeaProject project, Results? results);

    /// <summary>
    /// Transforms and/or assigns some of the relevant data of the model after each action
    /// </summary>
    void Assign();

    /// <summary>
    /// A null subStructureId requests the settings without a substructure.
    /// </summary>
    CalculationSettings OpenCalculationSettings(ProjectLocationInfo projectLocation, int? subStructureId = null);
    /// <summary>
    /// Same substructure rule as OpenCalculationSettings.
    /// </summary>
    ReportSettings OpenReportSettings(ProjectLocationInfo projectLocation, int? subStructureId = null);

    /// <summary>
    /// Return True if there are some unsaved changes in json files
    /// </summary>
    bool IsDirty();

    /// <summary>
    /// Closes the project that is open, before another one is taken over (020's CreateProjectAction).
    /// </summary>
    void CloseProject();
}
