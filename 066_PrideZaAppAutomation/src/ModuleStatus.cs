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
		// Values that files of another version name (026's ModuleHelper and RibbonViewModel): appended, so stored numbers keep theirs.
		OpenView = 1 << 2,
		Started = 1 << 3,
	}
}
