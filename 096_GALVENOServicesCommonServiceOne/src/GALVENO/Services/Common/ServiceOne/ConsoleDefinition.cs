namespace GALVENO.Services.Common.ServiceOne
{
	/// <summary>
	/// Whether a buckling length is a cantilever, and at which end it is free.
	/// </summary>
	public enum ConsoleDefinition
	{
		No,
		ConsoleBeg,
		ConsoleEnd,
		Console,

		// The other names under which the callers read the same kinds.
		NoConsole = No,
		Normal = No,
		Cantilever = Console,
	}
}
