namespace SyneLin.Common
{
	/// <summary>
	/// Names the undo recorder's transactions by their task: "task|name", which the plug-ins'
	/// task tables read back (TryDecodeTransaction).
	/// </summary>
	public static class TaskTableHelper
	{
		public static string TransactionID(object task, string name)
		{
			return task + "|" + name;
		}
	}
}
