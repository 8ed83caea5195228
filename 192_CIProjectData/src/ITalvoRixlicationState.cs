using CI.DataModel;
using SyneLin;

namespace CI.ProjectData
{
	/// <summary>
	/// The state of an application that works on one model: the storage of its items and the
	/// state that is not saved with the project.
	/// </summary>
	public interface ITalvoRixlicationState
	{
		/// <summary>Gets the state that is not saved with the project.</summary>
		IAppStateNotPersistent AppStateNotPersistent { get; }

		/// <summary>Gets the open project.</summary>
		IIdeaProject Project { get; }

		/// <summary>Gets the storage of the model's items.</summary>
		IContainerStorage Storage { get; }
	}
}
