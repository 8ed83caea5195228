namespace PrideZa.Public
{
	/// <summary>
	/// Names the plug-in hosting shares between its two ends.
	/// </summary>
	public static class Constants
	{
		/// <summary>The name of the messages that call a method of the other end's hosted service.</summary>
		public const string GRPC_REFLECTION_HANDLER_MESSAGE = "ReflectionMessage";
	}
}
