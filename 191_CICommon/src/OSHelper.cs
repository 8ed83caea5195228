using System;

namespace CI.Common
{
	/// <summary>
	/// Facts about the process the application runs in, and switches that depend on it.
	/// </summary>
	public static class OSHelper
	{
		/// <summary>Gets or sets whether weak events are not listened to, as in a service that serves many clients.</summary>
		public static bool DisableWeakEventListening { get; set; }

		/// <summary>Tells whether the process runs in 64 bits.</summary>
		public static bool IsProcess64()
		{
			return Environment.Is64BitProcess;
		}

		/// <summary>Returns a hash of the text that is the same in every run and process.</summary>
		public static int GetHashCodeOfString(string text)
		{
			unchecked
			{
				int hash = (int)2166136261;
				foreach (char c in text ?? string.Empty)
				{
					hash = (hash ^ c) * 16777619;
				}

				return hash;
			}
		}
	}
}
