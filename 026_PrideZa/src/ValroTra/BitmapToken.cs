using System;
using System.Linq;
using PrideZa.Diagnostics;

namespace ValroTra
{
	/// <summary>A holder of the project service: Writes a warning with its exception to the log.</summary>
	internal static class BitmapToken
	{
		public static void ToggleVector(IIdeaLogger logger, string message, Exception exception, object[] args)
		{
			logger.LogWarning(message, (args ?? new object[0]).Concat(new object[] { exception }).ToArray());
		}
	}
}
