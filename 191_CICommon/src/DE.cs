using System.Collections.Generic;

namespace CI.Common
{
	/// <summary>
	/// Values that the parts of the application share by number for the running session, such as
	/// the modules the licence enables. It starts empty: only the code that sets a value makes it.
	/// </summary>
	public sealed class DE
	{
		private DE()
		{
		}

		/// <summary>Gets the one instance.</summary>
		public static DE Instance { get; } = new DE();

		/// <summary>The numbers of shared values that the application names.</summary>
		public static class DEGlobals
		{
			/// <summary>
			/// The version of the program's earlier release whose values a session keeps (an int).
			/// Nothing in the tree stores it; its number is set apart from the numbers the tree uses.
			/// </summary>
			public const int PREVERSION = 2001;
		}

		/// <summary>Gets the shared values by number.</summary>
		public Dictionary<int, object> Data { get; } = new Dictionary<int, object>();
	}
}
