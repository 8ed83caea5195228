using System.Windows.Data;
using CI.Common.UnitConverters;

namespace PrideZa.SMember
{
	/// <summary>
	/// The holder call of <see cref="ComponentInvokerDirectorySerializer"/> (declared in Components.cs with its field only), given to it as a
	/// static extension member: gives the converter of a stress.
	/// </summary>
	internal static class ComponentInvokerDirectorySerializerHolder
	{
		extension(ComponentInvokerDirectorySerializer)
		{
			internal static IValueConverter UpdateDirectory()
			{
				return StressConverter.GetConverter();
			}
		}
	}
}
