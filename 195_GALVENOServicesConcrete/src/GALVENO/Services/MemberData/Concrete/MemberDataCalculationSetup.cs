using System;
using CI.DataModel;
using GALVENO.StructModel.Structure;

namespace GALVENO.Services.MemberData.Concrete
{
	/// <summary>
	/// The calculation setup of a checked member.
	/// </summary>
	[Serializable]
	public class MemberDataCalculationSetup : PersistentBase, IMemberDataCalculationSetup
	{
		private MemberType actualMemberType;

		private TwoWaySlabType actualTwoWaySlabType;

		public MemberType ActualMemberType
		{
			get { return actualMemberType; }
			set
			{
				actualMemberType = value;
				NotifyPropertyChanged(nameof(ActualMemberType));
			}
		}

		public TwoWaySlabType ActualTwoWaySlabType
		{
			get { return actualTwoWaySlabType; }
			set
			{
				actualTwoWaySlabType = value;
				NotifyPropertyChanged(nameof(ActualTwoWaySlabType));
			}
		}

		public void UpdateSettingAccMember(MemberType memberType)
		{
			ActualMemberType = memberType;
		}
	}
}
