/*
 * Redux action carrying 1D members to update; ModifiedMembers and Members return the same stored
 * sequence, and a lazy query re-runs on each enumeration.
 */
using GALVENO.StructModel.Structure;
using Redux;
using System.Collections.Generic;

namespace PrideZa.SMemberStore.Actions
{
	public class UpdateMembers1DAction : IAction
	{
		private readonly IEnumerable<IMember1D> _modifiedMembers;

		public IEnumerable<IMember1D> ModifiedMembers
		{
			get { return _modifiedMembers; }
		}

		public IEnumerable<IMember1D> Members => _modifiedMembers;

		public UpdateMembers1DAction(IEnumerable<IMember1D> updatedMembers)
		{
			_modifiedMembers = updatedMembers;
		}
	}
}
