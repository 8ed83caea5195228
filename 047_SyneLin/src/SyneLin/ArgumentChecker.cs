using System;

namespace SyneLin
{
	/// <summary>
	/// Refuses a missing argument (020's AssignProjectAction checks its project service so).
	/// </summary>
	public static class ArgumentChecker
	{
		public static void ThrowIfNull(object argument, string paramName = null)
		{
			if (argument == null)
			{
				throw new ArgumentNullException(paramName);
			}
		}
	}
}
