using PrideZa.Structure.Results;

namespace PrideZa.SMember
{
	/// <summary>
	/// The holder call of <see cref="ToolboxInvokerDirectorySerializer"/> (declared in Shapes.cs with its field only), given to it as a
	/// static extension member: gives how many eigenvalues a load case has.
	/// </summary>
	internal static class ToolboxInvokerDirectorySerializerHolder
	{
		extension(ToolboxInvokerDirectorySerializer)
		{
			internal static int UpdateDirectory(EigenArray eigenValues)
			{
				return eigenValues.Count;
			}
		}
	}
}
