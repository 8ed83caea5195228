using System;

namespace GALVENO.Services.Setup
{
	/// <summary>
	/// A setup value made of three parts (for example a switch and the limits it turns on), shown
	/// part by part in the code values' tables.
	/// </summary>
	[Serializable]
	public class Setup3Values<T1, T2, T3>
	{
		/// <summary>Gets or sets the value's part 1.</summary>
		public T1 Value1 { get; set; }

		/// <summary>Gets or sets the value's part 2.</summary>
		public T2 Value2 { get; set; }

		/// <summary>Gets or sets the value's part 3.</summary>
		public T3 Value3 { get; set; }
	}
}
