using System;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives the type of an object.</summary>
	internal static class DeploymentDesigner
	{
		internal static Type UpdateDirectory(object value)
		{
			return value.GetType();
		}
	}
}
