using CI.Common;

namespace GALVENO.UI.Concrete.ServicePoint.ViewModel
{
	/// <summary>
	/// View model of the Design members screen (DesignMembersControl, whose CheckMemberControl2 binds
	/// nothing): its bindings are read again when the window refreshes the list or its results.
	/// </summary>
	internal class DesignMembersControlVM : NotifyPropertyChangedImpl
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="singleCheckViewModel">The window whose project holds the members.</param>
		public DesignMembersControlVM(SingleCheckViewModel singleCheckViewModel)
		{
			RefreshDesignMembersList(singleCheckViewModel);
		}

		/// <summary>
		/// The project's members changed: every bound value is read again.
		/// </summary>
		public void RefreshDesignMembersList(SingleCheckViewModel singleCheckViewModel)
		{
			OnPropertyChanged(string.Empty);
		}

		/// <summary>
		/// The results of the members changed: every bound value is read again.
		/// </summary>
		public void UpdateResultDesignMembers(SingleCheckViewModel singleCheckViewModel)
		{
			OnPropertyChanged(string.Empty);
		}
	}
}
