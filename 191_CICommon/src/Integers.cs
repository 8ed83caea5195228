using System;
using System.Collections.Generic;

namespace CI.Common
{
	/// <summary>
	/// A list of whole numbers that library data stores as one value.
	/// </summary>
	[Serializable]
	public class Integers : List<int>
	{
		/// <summary>Initializes a new instance of the <see cref="Integers"/> class, empty.</summary>
		public Integers()
		{
		}

		/// <summary>Initializes a new instance of the <see cref="Integers"/> class with the numbers.</summary>
		public Integers(IEnumerable<int> numbers)
			: base(numbers)
		{
		}
	}
}
