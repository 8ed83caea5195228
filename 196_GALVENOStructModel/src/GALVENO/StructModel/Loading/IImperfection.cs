using System.Collections.Generic;

namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// The imperfection of a load case: its values, one per buckling mode, in mode order.
	/// </summary>
	public interface IImperfection
	{
		IList<IImperfectionValue> GetValues();

		void SetValues(IList<IImperfectionValue> values);
	}
}
