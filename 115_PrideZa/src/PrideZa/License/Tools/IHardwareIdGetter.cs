using System.Threading.Tasks;

namespace PrideZa.License.Tools
{
	/// <summary>
	/// Provides hardware id
	/// </summary>
	public interface IHardwareIdGetter
	{
		/// <summary>
		/// Gets hardware id
		/// </summary>
		Task<string> GetHardwareIdAsync();
	}
}
