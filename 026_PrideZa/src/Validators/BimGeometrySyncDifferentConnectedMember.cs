/*
 * Holds a connection point and one of its connected members, and turns them into a one-line
 * message saying the connection has a different connected member.
 */
using GALVENO.StructModel.Structure;
using GALVENO.UI.Services.Helpers;

namespace PrideZa.Validators
{
	internal class BimGeometrySyncDifferentConnectedMember : IBimGeometrySyncIssue
	{
		private readonly IConnectionPoint connectionPoint;
		private readonly IConnectedMember currentMember;

		public BimGeometrySyncDifferentConnectedMember(IConnectionPoint connectionPoint, IConnectedMember currentMember)
		{
			this.connectionPoint = connectionPoint;
			this.currentMember = currentMember;
		}

		public string GetMessage()
		{
			// The member is named through currentMember.Member, not through the connected-member
			// object itself.
			return $"Connection {connectionPoint.ToDescription()} has different connected member {currentMember.Member.ToDescription()}";
		}
	}
}
