namespace PrideZa.Plugin
{
	using System;

	/// <summary>
	/// The role of an automation hosting.
	/// </summary>
	[Flags]
	public enum AutomationStatus
	{
		Unknown = 0,
		IsClient = 1,
	}
}
