namespace PrideZa.Translation
{
	/// <summary>
	/// The start's string table. Its texts are not in the tree: an entry gives its key.
	/// </summary>
	public static class Res
	{
		public static string msg_CheckbotStartFail_Title
		{
			get { return "msg_CheckbotStartFail_Title"; }
		}
	}
}
