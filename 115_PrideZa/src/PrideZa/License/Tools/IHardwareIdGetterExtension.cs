using System.Threading.Tasks;

namespace PrideZa.License.Tools
{
	/// <summary>
	/// The hardware id under the name that 115's seat licence client asks for it by.
	/// </summary>
	public static class IHardwareIdGetterExtension
	{
		/// <summary>
		/// The hash of this machine's hardware (<see cref="IHardwareIdGetter.GetHardwareIdAsync"/>).
		/// </summary>
		public static Task<string> GetHardwareId(this IHardwareIdGetter hardwareIdGetter)
		{
			return hardwareIdGetter.GetHardwareIdAsync();
		}

		/// <summary>
		/// As <see cref="GetHardwareId"/> (115's requested features configurator).
		/// </summary>
		public static Task<string> GetAsync(this IHardwareIdGetter hardwareIdGetter)
		{
			return hardwareIdGetter.GetHardwareIdAsync();
		}
	}
}
