namespace PrideZa.Store.States
{
	/// <summary>
	/// The state's members under the names that 026's status bar and report tab read them by.
	/// </summary>
	public static class StateExtensions
	{
		extension(State state)
		{
			/// <summary>Whether a BIM application is linked to the checkbot (<see cref="State.IsBimConnected"/>).</summary>
			public bool IsConnected => state.IsBimConnected;

			/// <summary>
			/// What the checkbot's report is made of: the project, its model (the connection points and
			/// substructures) and the selected items. 026's report tab watches it for changes.
			/// </summary>
			public (SyneLin.IIdeaProject Project, PrideZa.Store.Model.ContainerStorageImmutable Storage, System.Collections.Immutable.ImmutableList<SelectedItem> SelectedItems) ReportTabState()
				=> (state.Project, state.Storage, state.SelectedItems);
		}
	}
}
