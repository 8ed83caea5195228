using System;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives the type code of a type.</summary>
	internal static class TemplateStack
	{
		internal static TypeCode UpdateDirectory(Type type)
		{
			return Type.GetTypeCode(type);
		}
	}
}
