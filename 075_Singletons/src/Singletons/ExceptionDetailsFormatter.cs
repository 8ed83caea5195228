namespace Singletons
{
	/// <summary>Holder of 075's start-up program: an exception's message.</summary>
	internal static class ExceptionDetailsFormatter
	{
		internal static string Invoke(CI.Common.IdeaException exception)
		{
			return exception.Message;
		}
	}
}
