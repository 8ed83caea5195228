using System.Reflection;

namespace ValroTra
{
	/// <summary>A holder of the error reporter's layout: The running assembly.</summary>
	internal static class ProjectQueue
	{
		public static Assembly ToggleVector()
		{
			return Assembly.GetExecutingAssembly();
		}
	}
}
