using CI.DataModel;
using GALVENO.StructModel.Loading;

namespace GALVENO.Results
{
	/// <summary>
	/// Reads a member's internal forces for a combination, at a distance along the member or at a
	/// section by its index; the value is null when no result is read.
	/// </summary>
	public interface IResultsProvider1DInternalForces
	{
		void GetResultsVal(IModelItem itemSel, double dx, ref CombiDescription combiDescription, out Member1DInternalForces val);

		void GetResultsVal(IModelItem itemSel, int section, ref CombiDescription combiDescription, out Member1DInternalForces val);
	}
}
