namespace CI.ProjectData
{
	/// <summary>
	/// The part of an application's state that is not saved with the project.
	/// </summary>
	public interface IAppStateNotPersistent
	{
	}
}
