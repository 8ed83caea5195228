using System;
using System.Collections.Generic;

using SyneLin.OpenModel.Message;

namespace PrideZa.Store.Helpers
{
	public class OpenMessageEqualityComparer : IEqualityComparer<OpenMessage>
	{
		/// <summary>
		/// Lazy creation without locking, so several threads may each build an instance; since it
		/// holds no state, any of them works.
		/// </summary>
		static IEqualityComparer<OpenMessage> instance;
		/// <summary>
		/// Gets a default comparer instance that can be used for comparison.
		/// </summary>
		public static IEqualityComparer<OpenMessage> Instance => instance ?? (instance = new OpenMessageEqualityComparer());

		/// <summary>
		/// Api method used to compare the equality of two values.
		/// </summary>
		public bool Equals(OpenMessage x, OpenMessage y)
		{
			// Compare only references as it is enough for anticipated duplicate messages
			return x.Object == y.Object;
		}

		public int GetHashCode(OpenMessage obj)
		{
			// Throws NullReferenceException when the message has no Object.
			return obj.Object.GetHashCode();
		}
	}
}
