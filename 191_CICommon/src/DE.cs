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

		/// <summary>Gets the shared values by number.</summary>
		public Dictionary<int, object> Data { get; } = new Dictionary<int, object>();
	}
}
