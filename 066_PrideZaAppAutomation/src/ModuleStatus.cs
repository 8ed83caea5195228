using System;

namespace PrideZa.AppAutomation
{
	/// <summary>
	/// Status of the check module
	/// </summary>
	[Flags]
	public enum ModuleStatus : uint
	{
		/// <summary>
		/// Module is not running
		/// </summary>
		Closed = 0,
		/// <summary>
		/// module is running
		/// </summary>
		Running = 1 << 0,
		/// <summary>
		/// The item is active, module can react on SendItemChanged.
		/// </summary>
		ActiveItem = 1 << 1,
	}
}
