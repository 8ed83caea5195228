using System.Windows.Data;
using CI.Common.UnitConverters;

namespace PrideZa.SMember
{
	/// <summary>
	/// The holder call of <see cref="RegistryDirectorySerializer"/> (declared in PrideZa.SMember.cs with its field only), given to it as a
	/// static extension member: gives the converter of a pressure (TypeUnit.Pressure, the same value as Stress: a pressure is shown in the stress unit).
	/// </summary>
	internal static class RegistryDirectorySerializerHolder
	{
		extension(RegistryDirectorySerializer)
		{
			internal static IValueConverter UpdateDirectory()
			{
				return StressConverter.GetConverter();
			}
		}
	}
}
