using CI.DataModel;
using CI.ProjectData;
using GALVENO.StructModel;
using SyneLin;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Node;

using PrideZa.Store.SyneLinApiModel;
using PrideZa.Store.Model;
using PrideZa.Store.States;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;

namespace PrideZa.Store.Services
{
	/// <summary>
	/// Project lifecycle: creating, opening and saving projects, and reading local items, import
	/// messages and saved positions.
	/// </summary>
	public interface IProjectService
	{
		/// <summary>
		/// Create new SyneLin project and create empty local models.
		/// </summary>
		/// <param name="projectDir">Project dir.s</param>
		/// <param name="projectSettings">Project settings.</param>
		/// <param name="origin">FEA or CAD.</param>
		/// <param name="sourceApp">Application type.</param>
		/// <param name="sourceAppName">Application name.</param>
		/// <returns>New SyneLin project.</returns>
		IIdeaProject Create(string projectDir, IProjectSettingsCBT projectSettings, OriginType origin, SourceAppType sourceApp, string sourceAppName);

		/// <summary>
		/// Opens local models and convert them to immutable storage.
		/// </summary>
		/// <param name="projectDir">Project to open.</param>
		/// <returns>Project</returns>
		IIdeaProject Open(string projectDir);

		/// <summary>
		/// Save structure to SyneLin project.
		/// </summary>
		/// <param name="project">Synelin project.</param>
		void Save(IIdeaProject project);

		/// <summary>
		/// Check, if the structure state is dirty (anything changed) or not.
		/// </summary>
		/// <returns>True if structure was changed. Otherwise returns false.</returns>
		bool IsDirty();

		/// <summary>
		/// Reads the local connections.
		/// </summary>
		/// <param name="project">The project.</param>
		/// <returns></returns>
		IEnumerable<NotContaineredItem> ReadLocalConnections(IIdeaProject project);

		/// <summary>
		/// Reads the CAD members.
		/// </summary>
		/// <param name="project">The project.</param>
		/// <returns></returns>
		IEnumerable<NotContaineredItem> ReadLocalMembers(IIdeaProject project);

		/// <summary>
		/// Reads local RCS items, as the connection and member readers do, and returns them as
		/// items outside any container.
		/// </summary>
		IEnumerable<NotContaineredItem> ReadLocalRcs(IIdeaProject project);

		/// <summary>
		/// Import messages are read from the project location, not from an open project instance.
		/// </summary>
		ImmutableList<OpenMessage> ReadImportMessages(ProjectLocationInfo projectLocation);

		/// <summary>
		/// Saved positions are keyed by item type, and each key maps to a list of integer ids.
		/// </summary>
		ImmutableDictionary<SelectedItemType, List<int>> ReadSavedPositions(ProjectLocationInfo projectLocation);

		/// <summary>
		/// Rewrites the temporary library file of the given project.
		/// </summary>
		void UpdateTempLibEntReposFile(IIdeaProject project);
	}
}
