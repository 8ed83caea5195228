using SyneLin.Connections.Data;

namespace PrideZa.SMemberStore.Actions
{
	/// <summary>
	/// An action on one operation (a weld, a cut, a stiffener, ...) of a design member: the member's
	/// id and the operation's data. It changes the member's model.
	/// </summary>
	public abstract class MemberOperationAction : IChangeModelAction
	{
		protected MemberOperationAction(int designMemberId, ConnectionCmdData operation)
		{
			DesignMemberId = designMemberId;
			Operation = operation;
		}

		public int DesignMemberId { get; }

		public ConnectionCmdData Operation { get; }
	}
}
