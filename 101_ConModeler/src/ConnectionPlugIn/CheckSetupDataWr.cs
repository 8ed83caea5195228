using SyneLin.Common;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// The check task's setup (its undo/redo client): the table shown, its actual row, the buckling
	/// row, the stiffness kind, the extreme or current case and the actual load case, each stored
	/// under its property's name.
	/// </summary>
	public class CheckSetupDataWr : UrClientComplex<CheckSetupData>
	{
		public CheckSetupDataWr()
			: base(UrClientType.CheckSetup)
		{
		}

		public CheckSetupData.TypeTable SelectedTable
		{
			get { return GetProperty<CheckSetupData.TypeTable>(nameof(SelectedTable)); }
			set { SetProperty(nameof(SelectedTable), value); }
		}

		public int ActualItemTable
		{
			get { return GetProperty<int>(nameof(ActualItemTable)); }
			set { SetProperty(nameof(ActualItemTable), value); }
		}

		public int ActualItemBucklingTable
		{
			get { return GetProperty<int>(nameof(ActualItemBucklingTable)); }
			set { SetProperty(nameof(ActualItemBucklingTable), value); }
		}

		public CheckSetupData.TypeStiffness ActualStiffness
		{
			get { return GetProperty<CheckSetupData.TypeStiffness>(nameof(ActualStiffness)); }
			set { SetProperty(nameof(ActualStiffness), value); }
		}

		public int CurrentExtremCaseItemData
		{
			get { return GetProperty<int>(nameof(CurrentExtremCaseItemData)); }
			set { SetProperty(nameof(CurrentExtremCaseItemData), value); }
		}

		public int ActualIdLoadCase
		{
			get { return GetProperty<int>(nameof(ActualIdLoadCase)); }
			set { SetProperty(nameof(ActualIdLoadCase), value); }
		}
	}
}
