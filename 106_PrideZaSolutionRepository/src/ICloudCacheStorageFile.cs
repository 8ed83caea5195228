using System;
using System.Threading.Tasks;

namespace PrideZa.SolutionRepository
{
	/// <summary>
	/// One open cache file; an empty file holds nothing cached yet.
	/// </summary>
	public interface ICloudCacheStorageFile : IDisposable
	{
		bool IsEmpty();

		Task<byte[]> ReadDataAsync();

		Task StoreDataAsync(byte[] data);
	}
}
