using CI.DataModel;

namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// The result of a combination: the combination it comes from, as the result classes list it.
	/// </summary>
	public interface ICombiResult : IModelItem
	{
		/// <summary>Gets or sets the description of the result.</summary>
		string Description { get; set; }

		/// <summary>Gets the combination the result comes from.</summary>
		ICombiInput CombiInput { get; }

		/// <summary>Gets the kind of the combination the result comes from.</summary>
		TypeOfCombi CombiType();
	}
}
