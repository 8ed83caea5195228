namespace PrideZa.Plugin
{
	/// <summary>
	/// A check application driven from outside: opens, refreshes and closes its project,
	/// selects an item of it and shuts down; NotifyChange tells the caller that the project
	/// changed.
	/// </summary>
	public interface IAutomation
	{
		/// <summary>The project's folder.</summary>
		string ProjectDir { get; }

		/// <summary>The working folder the application keeps the opened project in.</summary>
		string TempWorkingDir { get; }

		void OpenProject(string projectDir);

		void CloseProject();

		void Refresh();

		void SelectItem(string itemId);

		void NotifyChange();

		void Shutdown();
	}
}
