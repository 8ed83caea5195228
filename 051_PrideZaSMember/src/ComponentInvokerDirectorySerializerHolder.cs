using CI.Common.UnitConverters;

namespace PrideZa.SMember
{
	/// <summary>
	/// The holder call of <see cref="ComponentInvokerDirectorySerializer"/> (declared in Components.cs with its field only), given to it as a
	/// static extension member: gives a converter of coefficients (the report's imperfection rows take it for their critical factors; the project settings put it under TypeUnit.Stress).
	/// </summary>
	internal static class ComponentInvokerDirectorySerializerHolder
	{
		extension(ComponentInvokerDirectorySerializer)
		{
			internal static CoeffConverter UpdateDirectory()
			{
				return new CoeffConverter();
			}
		}
	}
}
