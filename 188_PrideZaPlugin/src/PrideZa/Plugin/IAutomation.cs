namespace PrideZa.Plugin
{
	using System.ServiceModel;

	/// <summary>
	/// A check application driven from outside: opens, refreshes and closes its project,
	/// selects an item of it and shuts down; NotifyChange tells the caller that the project
	/// changed.
	/// </summary>
	[ServiceContract]
	public interface IAutomation
	{
		/// <summary>The project's folder.</summary>
		string ProjectDir { get; }

		/// <summary>The working folder the application keeps the opened project in.</summary>
		string TempWorkingDir { get; }

		[OperationContract]
		void OpenProject(string projectDir);

		[OperationContract]
		void CloseProject();

		[OperationContract]
		void Refresh();

		[OperationContract]
		void SelectItem(string itemId);

		[OperationContract]
		void NotifyChange();

		[OperationContract]
		void Shutdown();
	}
}
