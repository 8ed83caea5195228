using CI.Common;

namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// What a results service asks of the result class provider: what its result classes are for.
	/// </summary>
	public interface IResultClassProviderCore
	{
		TypeConditionRC TypeConditionRC { get; }
	}
}
