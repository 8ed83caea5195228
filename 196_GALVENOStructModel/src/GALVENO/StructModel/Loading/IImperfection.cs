using System.Collections.Generic;

namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// The imperfection of a load case: its values, one per buckling mode, in mode order.
	/// </summary>
	public interface IImperfection
	{
		/// <summary>The imperfection's id within its load case.</summary>
		int Id { get; }

		IList<IImperfectionValue> GetValues();

		void SetValues(IList<IImperfectionValue> values);
	}
}
