using System;

namespace GALVENO.Services.Setup
{
	/// <summary>
	/// A setup value made of two parts (for example a switch and the limits it turns on), shown
	/// part by part in the code values' tables.
	/// </summary>
	[Serializable]
	public class Setup2Values<T1, T2>
	{
		/// <summary>Gets or sets the value's part 1.</summary>
		public T1 Value1 { get; set; }

		/// <summary>Gets or sets the value's part 2.</summary>
		public T2 Value2 { get; set; }
	}
}
