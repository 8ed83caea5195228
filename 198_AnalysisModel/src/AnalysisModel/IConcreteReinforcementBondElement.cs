namespace AnalysisModel
{
	/// <summary>
	/// A finite element that bonds a reinforcement bar to the concrete around it.
	/// </summary>
	public interface IConcreteReinforcementBondElement : IAnalysisElemBase
	{
	}
}
