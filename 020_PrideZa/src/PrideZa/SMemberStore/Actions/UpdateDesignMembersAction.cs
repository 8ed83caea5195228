/*
 * Redux action holding design members keyed by int; ModifiedMembers is settable, so the stored
 * dictionary can be replaced after construction.
 */
using System.Collections.Generic;
using CI.Common.CheckMember;
using Redux;

namespace PrideZa.SMemberStore.Actions
{
	public class UpdateDesignMembersAction : IAction
	{
		public IDictionary<int, IDesignMember> ModifiedMembers { get; set; }

		public UpdateDesignMembersAction(IDictionary<int, IDesignMember> modifiedMembers)
		{
			ModifiedMembers = modifiedMembers;
		}
	}
}
