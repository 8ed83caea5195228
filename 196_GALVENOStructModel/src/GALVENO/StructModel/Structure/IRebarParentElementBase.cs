using CI.Geometry3D;
using System.Collections.Generic;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// The element a bar is laid along: its path and where its parts begin.
	/// </summary>
	public interface IRebarParentElementBase
	{
		/// <summary>Gets or sets the diameter of the bars laid along the element.</summary>
		double DiameterRebar { get; set; }

		/// <summary>Gets the element of the path.</summary>
		object Element { get; }

		/// <summary>Gets the element the bar belongs to.</summary>
		object ParentElement { get; }

		/// <summary>Gets the positions along the path where its parts begin; the first is the length taken, the last the length specified.</summary>
		IList<double> PartPositions { get; }

		/// <summary>Gets the element the path is taken from, or null.</summary>
		object GetIRebarParentElement();

		/// <summary>Gets the item that owns the path: a member or a polyline.</summary>
		object Owner { get; }

		/// <summary>Gets the length of the path.</summary>
		double Length { get; }

		/// <summary>Gets the local system at a relative position along the path.</summary>
		StructuralModelTools.Reinforcement3DOperations.LCSysAtPath GetLCSysAtPath(double relativePosition);
	}
}
