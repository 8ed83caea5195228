using CI.Common.UnitConverters;

namespace PrideZa.SMember
{
	/// <summary>
	/// The holder call of <see cref="RegistryDirectorySerializer"/> (declared in PrideZa.SMember.cs with its field only), given to it as a
	/// static extension member: gives a converter of section lengths (the report's imperfection rows take it for their amplitudes; the project settings put it under TypeUnit.Pressure, the same key as Stress, whose converter then replaces it).
	/// </summary>
	internal static class RegistryDirectorySerializerHolder
	{
		extension(RegistryDirectorySerializer)
		{
			internal static PLConverter UpdateDirectory()
			{
				return new PLConverter();
			}
		}
	}
}
