/*
 * Wraps design members that merge several members, a combination the message calls unsupported. A
 * null collection counts as a passing result.
 */
using System.Collections.Generic;
using System.Linq;
using CI.Common.CheckMember;
using CI.DataModel;
using GALVENO.UI.Services.Helpers;
using PrideZa.Store.Validators;

namespace PrideZa.Validators
{
	internal class BimGeometrySyncMergedDesignMember : IBimEntitySyncValidatorResult
	{
		private readonly IEnumerable<IDesignMember> designMembers;

		public BimGeometrySyncMergedDesignMember(IEnumerable<IDesignMember> designMembers)
		{
			this.designMembers = designMembers;
		}

		public bool Result => designMembers is null;

		public string GetMessage()
		{
			// A passing result produces an empty message.
			if (Result)
				return string.Empty;

			// Each design member is flattened into its members: two design members holding A, B
			// and C give the list A,B,C.
			IEnumerable<string> members = designMembers.SelectMany(dm => dm.GetAllMembers())
				.Select(m => m.ToDescription());
			return $" Eurocodes does not support design member with multiple members {string.Join(",", members)} ";
		}
	}
}
