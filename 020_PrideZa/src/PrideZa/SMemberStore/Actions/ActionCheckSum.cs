using System.Reflection;
using System.Text;
using Redux;

namespace PrideZa.SMemberStore.Actions
{
	/// <summary>
	/// The checksum that an action's log text shows: a CRC-32 of the action's data (its type and
	/// the values of its fields), so that equal data prints equally.
	/// </summary>
	public static class ActionCheckSum
	{
		public static uint BinaryCheckSum(this IAction action)
		{
			var data = new StringBuilder(action.GetType().FullName);
			foreach (FieldInfo field in action.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				data.Append('|').Append(field.GetValue(action));
			}

			uint crc = 0xFFFFFFFF;
			foreach (byte b in Encoding.UTF8.GetBytes(data.ToString()))
			{
				crc ^= b;
				for (int bit = 0; bit < 8; bit++)
				{
					crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
				}
			}

			return ~crc;
		}
	}
}
