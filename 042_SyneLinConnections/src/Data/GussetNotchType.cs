namespace SyneLin.Connections.Data
{
	/// <summary>
	/// None must stay first so a default-initialised value means no notch.
	/// </summary>
	public enum GussetNotchType { None, Rectangle, Roundings_A, Roundings_B, RoundingsA = Roundings_A, RoundingsB = Roundings_B }
}
