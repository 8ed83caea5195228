using System.Collections.Generic;

namespace GALVENO.Results
{
	/// <summary>
	/// The internal forces of one 2D element: for each of its nodes, the forces of every load case.
	/// </summary>
	public class FemElement2DResult : List<IList<Result2DVector>>
	{
		/// <summary>
		/// Gives the element nodeCount nodes, each with no load case read yet.
		/// </summary>
		public void Empties(int nodeCount)
		{
			Clear();
			for (int i = 0; i < nodeCount; i++)
			{
				Add(new List<Result2DVector>());
			}
		}
	}
}
