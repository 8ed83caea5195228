namespace SyneLin.DRDesignCalculator.AnalysisModelCreator;

public partial class ReinforcementEmbedmentDataProcessor
{
}
