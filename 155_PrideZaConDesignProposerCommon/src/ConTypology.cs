/*
 * Describes a connection's geometry as one bearing member plus its connected members; both start
 * as new empty objects, so ToString works on a fresh instance.
 */
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.ConDesignProposer.Common
{
	public class ConTypology
	{
		/// <summary>
		/// Defines bearing member.
		/// </summary>
		public BearingMemberData BearingMember { get; set; } = new BearingMemberData();

		/// <summary>
		/// Defines all connected members.
		/// </summary>
		public List<ConnectedMemberData> ConnectedMembers { get; set; } = new List<ConnectedMemberData>();

		public override string ToString()
		{
			// Wraps each connected member in parentheses and joins them with ", "; two members
			// give "[(a), (b)]", none give "[]".
			return $"bearing member = ({BearingMember}), connected members = [{string.Join(", ", ConnectedMembers.ConvertAll(x => $"({x})"))}]";
		}
	}
}
