using System;

namespace ValroTra
{
	/// <summary>A holder of the project service: The licence refusal, with its text.</summary>
	internal static class BuilderAttribute
	{
		public static Exception ToggleVector(string message)
		{
			return new Exception(message);
		}
	}
}
