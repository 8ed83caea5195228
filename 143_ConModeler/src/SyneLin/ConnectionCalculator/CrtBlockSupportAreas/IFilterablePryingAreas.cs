namespace SyneLin.ConnectionCalculator.CrtBlockSupportAreas
{
	/// <summary>
	/// A supporting area calculator that first drops from the data the compressed regions that
	/// contain the compression centre.
	/// </summary>
	public interface IFilterablePryingAreas
	{
		void FilterCompressedRegionsContainingCompressionCenter(CrtBlockSupportAreaCalculatorData data);
	}
}
