namespace SyneLin.Common
{
	/// <summary>
	/// Writes an object to a file and reads it back as data contract XML (051's ProjectService keeps
	/// the calculation and report settings so), through <see cref="DataSerializer{T}"/>.
	/// </summary>
	public static class DataContractHelper
	{
		public static void Serialize<T>(string fileName, T value) => DataSerializer<T>.WriteXML(fileName, value);

		public static T Deserialize<T>(string fileName) => DataSerializer<T>.ReadXML(fileName);
	}
}
