using System.Collections.Generic;
using CI.Common.CheckMember;

namespace GALVENO.Prestress.TendonDesignerProject
{
	/// <summary>
	/// The tendon designer project's results by design member. A member met for the first time gets
	/// an empty result, which its check positions' results are then set in.
	/// </summary>
	public class DesignMembersResult
	{
		private readonly Dictionary<IDesignMember, DesignMemberResult> results = new Dictionary<IDesignMember, DesignMemberResult>();

		public DesignMemberResult this[IDesignMember designMember]
		{
			get
			{
				if (!results.TryGetValue(designMember, out DesignMemberResult result))
				{
					result = new DesignMemberResult(designMember);
					results.Add(designMember, result);
				}

				return result;
			}
		}
	}
}
