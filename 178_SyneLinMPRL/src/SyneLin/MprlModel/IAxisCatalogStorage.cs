namespace SyneLin.MprlModel
{
	/// <summary>
	/// A storage over the catalogue of an analysis program, which finds what the catalogue lacks
	/// in the main storage.
	/// </summary>
	public interface IAxisCatalogStorage : IStorage
	{
		void Initialize(IStorage mainStorage, object customParam);
	}
}
