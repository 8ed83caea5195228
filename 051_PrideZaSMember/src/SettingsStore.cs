namespace PrideZa.SMember
{
	/// <summary>
	/// The member app's settings of the running program, by their keys: the values that the parts
	/// share for the session (<see cref="CI.Common.DE"/>). 051's ProjectService keeps the design code
	/// of the project it opened under key 880, as 026's project service does.
	/// </summary>
	public sealed class SettingsStore
	{
		public static SettingsStore Instance { get; } = new SettingsStore();

		public SettingsStore Settings => this;

		public void SetValue(int key, string value)
		{
			CI.Common.DE.Instance.Data[key] = value;
		}
	}
}
