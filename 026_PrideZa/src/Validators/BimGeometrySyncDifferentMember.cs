/*
 * Stores a connection point and a member, and turns them into a one-line message saying the
 * connection has a different member.
 */
using GALVENO.StructModel.Structure;
using GALVENO.UI.Services.Helpers;

namespace PrideZa.Validators
{
	internal class BimGeometrySyncDifferentMember : IBimGeometrySyncIssue
	{
		private readonly IConnectionPoint connectionPoint;
		private readonly IMember1D currentMember;

		public BimGeometrySyncDifferentMember(IConnectionPoint connectionPoint, IMember1D currentMember)
		{
			this.connectionPoint = connectionPoint;
			this.currentMember = currentMember;
		}

		public string GetMessage()
		{
			// Unlike the connected-member variant, this names the member directly.
			return $"Connection {connectionPoint.ToDescription()} has different member {currentMember.ToDescription()}";
		}
	}
}
