namespace ConDesignBrowserUI
{
	using System.Windows.Input;
	using PrideZa.ConDesignProposer.Common;

	/// <summary>
	/// Lets a view start, finish or cancel picking a topology in the 3D scene, and see whether a
	/// pick is running.
	/// </summary>
	public interface IConTypologySelection : System.ComponentModel.INotifyPropertyChanged
	{
		/// <summary>
		/// The currently selected connection typology. Setting the property does not notify the view.
		/// Set the property calls connection typology present in 3D scene.
		/// Setting the property causes the search result filter to change.
		/// </summary>
		ConTypology SelectedTypology { get; set; }

		void PresentIn3DScene(ConTypology typology);

		ICommand SelectionCommand { get; }

		ICommand FinishSelectionCommand { get; }

		ICommand CancelSelectionCommand { get; }

		bool SelectionInProgress { get; }
	}
}
