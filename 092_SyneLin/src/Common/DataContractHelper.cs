using System.IO;
using System.Runtime.Serialization;

namespace SyneLin.Common
{
	/// <summary>
	/// Writes an object to a file and reads it back with the data contract serializer (051's
	/// ProjectService keeps the calculation and report settings so).
	/// </summary>
	public static class DataContractHelper
	{
		public static void Serialize<T>(string fileName, T value)
		{
			using (FileStream stream = File.Create(fileName))
			{
				new DataContractSerializer(typeof(T)).WriteObject(stream, value);
			}
		}

		public static T Deserialize<T>(string fileName)
		{
			using (FileStream stream = File.OpenRead(fileName))
			{
				return (T)new DataContractSerializer(typeof(T)).ReadObject(stream);
			}
		}
	}
}
