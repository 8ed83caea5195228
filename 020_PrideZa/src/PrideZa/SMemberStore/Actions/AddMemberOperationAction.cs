using SyneLin.Connections.Data;

namespace PrideZa.SMemberStore.Actions
{
	/// <summary>
	/// Adds an operation (a weld, a cut, a stiffener, ...) to a design member.
	/// </summary>
	public class AddMemberOperationAction : MemberOperationAction
	{
		public AddMemberOperationAction(int designMemberId, ConnectionCmdData newOperation) :
		base(designMemberId, newOperation)
		{
		}
	}
}
