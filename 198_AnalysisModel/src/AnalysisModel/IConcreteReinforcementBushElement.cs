namespace AnalysisModel
{
	/// <summary>
	/// A bush element that joins a reinforcement bar to the concrete, with the material of the bar.
	/// </summary>
	public interface IConcreteReinforcementBushElement : IAnalysisElemBase
	{
		int MaterialId { get; }
	}
}
