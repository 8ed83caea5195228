namespace GALVENO.Services.Common
{
	/// <summary>
	/// A cache that several calculations running side by side share, its entries found by key.
	/// </summary>
	public interface ISynchronizedCache<TKey, TValue>
	{
	}
}
