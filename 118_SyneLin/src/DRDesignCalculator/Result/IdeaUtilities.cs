using System.Diagnostics;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>
	/// Debug checks of the result nodes: the values handed to a node and the slot read or written.
	/// </summary>
	public static class IdeaUtilities
	{
		/// <summary>
		/// Asserts that the owner got values to store.
		/// </summary>
		[Conditional("DEBUG")]
		public static void AssertM(object owner, float[] values)
		{
			Debug.Assert(values != null, owner?.GetType().Name + ": no values");
		}

		/// <summary>
		/// Asserts that the slot index of the owner is not negative.
		/// </summary>
		[Conditional("DEBUG")]
		public static void AssertM(object owner, int inx)
		{
			Debug.Assert(inx >= 0, owner?.GetType().Name + ": negative slot " + inx);
		}
	}
}
