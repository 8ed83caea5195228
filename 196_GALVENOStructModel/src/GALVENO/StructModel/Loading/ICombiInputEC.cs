namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// A combination put in by the rules of the Eurocode: its code kind, and whether it belongs to
	/// the bridge load rating.
	/// </summary>
	public interface ICombiInputEC : ICombiInput
	{
		/// <summary>Gets or sets the code's kind of the combination.</summary>
		TypeOfCombi_EC TypeCombiEC { get; set; }

		/// <summary>Gets or sets whether the combination belongs to the bridge load rating.</summary>
		bool ExBridgeLoadRatingType { get; set; }
	}
}
