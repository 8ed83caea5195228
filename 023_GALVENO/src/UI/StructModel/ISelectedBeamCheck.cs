using CI.DataModel;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.UI.StructModel
{
	/// <summary>
	/// A beam chosen for the steel check: the beam, its cross-section, whether it is of one section
	/// all along, and the result of its check.
	/// </summary>
	public interface ISelectedBeamCheck : IModelItem
	{
		IModelItem Beam { get; set; }

		double CheckValue { get; }

		ICrossSection CrossSection { get; set; }

		GALVENO.Results.Checks.IResultCheckBase Results { get; set; }

		bool IsUniform { get; }
	}
}
