using System.Collections.Concurrent;

namespace PrideZa.SMember
{
	/// <summary>
	/// The member app's settings of the running program, by their keys (051's ProjectService keeps
	/// the design code of the project it opened under key 880).
	/// </summary>
	public sealed class SettingsStore
	{
		private readonly ConcurrentDictionary<int, string> values = new ConcurrentDictionary<int, string>();

		public static SettingsStore Instance { get; } = new SettingsStore();

		public SettingsStore Settings => this;

		public void SetValue(int key, string value)
		{
			values[key] = value;
		}
	}
}
