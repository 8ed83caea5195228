/*
 * Orders model items by Id and then by Guid, giving the total order that the SortedDictionary in
 * ResultsStorage needs for its keys.
 */
using System;
using System.Diagnostics;
using CI.DataModel;

namespace GALVENO.Results
{
	[DebuggerDisplay("Id {Id}, Guid {Guid}")]
	class ModelItemKey : IComparable<ModelItemKey>
	{
		Guid Guid { get; set; }

		int Id { get; set; }

		public ModelItemKey(int id, Guid guid)
		{
			this.Id = id;
			this.Guid = guid;
		}

		public int CompareTo(ModelItemKey other)
		{
			if (Id != other.Id)
				return Test(Id, other.Id);
			if (Guid != other.Guid)
				return Test(Guid, other.Guid);
			return 0;
		}

		/// <summary>
		/// Reached only with differing values, so equal values never get here.
		/// </summary>
		int Test(int x, int y) {
			return x < y ? -1 : +1;
		}

		int Test(Guid x, Guid y) {
			return x.CompareTo(y);
		}
	}
}
