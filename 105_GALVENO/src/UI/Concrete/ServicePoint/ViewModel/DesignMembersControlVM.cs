using System.Collections.Generic;
using System.Linq;
using CI.Common;
using GALVENO.StructModel.Structure;

namespace GALVENO.UI.Concrete.ServicePoint.ViewModel
{
	/// <summary>
	/// View model of the Design members screen (DesignMembersControl): the project's check members,
	/// read again when the window refreshes the list or its results.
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
		/// The project's check members.
		/// </summary>
		public IList<ICheckMember> DesignMembers { get; private set; }

		/// <summary>
		/// Reads the members of the window's project again.
		/// </summary>
		public void RefreshDesignMembersList(SingleCheckViewModel singleCheckViewModel)
		{
			DesignMembers = singleCheckViewModel.Project.ContainerStorage.GetContainer<ICheckMember>().ToList();
			OnPropertyChanged(nameof(DesignMembers));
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
