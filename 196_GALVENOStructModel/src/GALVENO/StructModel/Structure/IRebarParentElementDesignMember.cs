
namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A bar's path along the members of a design member.
	/// </summary>
	public interface IRebarParentElementDesignMember : IRebarParentElementBase
	{
		/// <summary>Gets the design member.</summary>
		CI.Common.CheckMember.IDesignMember DesignMember { get; }

		/// <summary>Gets the number of elements along the path.</summary>
		int ElementsCount { get; }

		/// <summary>Gets the length of the path.</summary>
		double XLength { get; }

		/// <summary>Gets the number of members along the path.</summary>
		int Count();

		/// <summary>Gets the length of the element at the index.</summary>
		double GetElementXLength(int index);

		/// <summary>Finds the member at a relative position of the path, and the next one.</summary>
		void GetWholeLengthAndMemberAtPosition(double relativePosition, out double relativePositionOnCurrent, out int indexOfCurrent, out double relativePositionOnNext, out int indexOfNext);
	}
}
