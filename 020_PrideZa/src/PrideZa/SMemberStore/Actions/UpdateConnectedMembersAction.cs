/*
 * Redux action carrying connected members keyed by int; the constructor stores the given
 * dictionary as is, so ModifiedMembers and Items return that same reference.
 */
using GALVENO.StructModel.Structure;
using Redux;
using System.Collections.Generic;

namespace PrideZa.SMemberStore.Actions
{
	public class UpdateConnectedMembersAction : IAction
	{
		private readonly IDictionary<int, IConnectedMember> _modifiedMembers;

		public IDictionary<int, IConnectedMember> ModifiedMembers
		{
			get { return _modifiedMembers; }
		}

		public IDictionary<int, IConnectedMember> Items => _modifiedMembers;

		public UpdateConnectedMembersAction(IDictionary<int, IConnectedMember> modifiedMembers)
		{
			_modifiedMembers = modifiedMembers;
		}
	}
}
