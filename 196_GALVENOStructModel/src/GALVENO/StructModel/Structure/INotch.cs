using CI.DataModel;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A notch cut into a steel member's end (an attribute of the member): its kind, its widths at
	/// the upper and lower flange and its height.
	/// </summary>
	public interface INotch : IModelItem
	{
		NotchType NotchType { get; set; }

		double WidthUpper { get; set; }

		double WidthLower { get; set; }

		double Height { get; set; }
	}
}
