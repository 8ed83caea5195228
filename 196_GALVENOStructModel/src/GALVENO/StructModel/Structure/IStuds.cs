using CI.DataModel;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// Shear studs along a steel member (an attribute of the member): their spacing, shank
	/// diameter and height.
	/// </summary>
	public interface IStuds : IModelItem
	{
		double Spacing { get; }

		double Diameter { get; }

		double Height { get; }
	}
}
