using SyneLin.Connections.Data;

namespace PrideZa.SMemberStore.Actions
{
	/// <summary>
	/// Removes an operation from a design member; the operation is found by its OperationId.
	/// </summary>
	public class DeleteMemberOperationAction : MemberOperationAction
	{
		public DeleteMemberOperationAction(int designMemberId, ConnectionCmdData deletedOperation) :
		base(designMemberId, deletedOperation)
		{
		}
	}
}
