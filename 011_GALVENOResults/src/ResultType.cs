using System;

namespace GALVENO.Results
{
	/// <summary>
	/// The kinds of results that a change in the model makes out of date; a request may join several.
	/// </summary>
	[Flags]
	public enum ResultType
	{
		None = 0,

		NONE = None,

		Check = 1,

		SteelDesign = 2,

		ConcreteDesign = 4,

		EC2 = 8,

		REINFORCEMENT = 16,

		StressStrain = 32,

		Deformation = 64,

		RcsLimitValue = 128,
	}
}
