namespace SyneLin.DRDesign
{
	/// <summary>
	/// The tension stiffening model of a bar: none, the default one (the code's reinforcement ratio)
	/// or one with a fixed ratio of its own.
	/// </summary>
	public enum StiffeningModel
	{
		No,
		Default,
		Fixed,

		/// <summary>The name the stiffening parameters give the first.</summary>
		NoStiffening = No,
	}
}
