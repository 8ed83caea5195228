using System.Collections.Generic;
using CI.DataModel;

namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// A combination of load cases, as the user puts it in.
	/// </summary>
	public interface ICombiInput : IModelItem
	{
		/// <summary>Gets or sets the description of the combination.</summary>
		string Description { get; set; }

		/// <summary>Gets the load cases of the combination with their coefficients.</summary>
		IList<ICombiItem> Items { get; }

		/// <summary>Gets the kind of the combination: its limit state, or how it was made.</summary>
		TypeOfCombi CombiType();
	}
}
