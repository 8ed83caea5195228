namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the members import's result factory.</summary>
	internal static class JasperHolder
	{
		internal static ImportMembersCommand.ResultFactory Create()
		{
			return new ImportMembersCommand.ResultFactory();
		}
	}
}
