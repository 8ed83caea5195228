namespace PrideZa.SMemberStore.Actions
{
	/// <summary>
	/// The names of the member model's commands.
	/// </summary>
	public static class DataModel
	{
		/// <summary>
		/// What caused a model command; the model actions show it as their name.
		/// </summary>
		public enum CmdCause
		{
			None,
		}
	}
}
