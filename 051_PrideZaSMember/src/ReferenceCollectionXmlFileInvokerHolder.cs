using System.Collections.Generic;

namespace PrideZa.SMember
{
	/// <summary>
	/// The holder call of <see cref="ReferenceCollectionXmlFileInvoker"/> (declared in PrideZa.SMember.cs with its field only), given to it as a
	/// static extension member: gives an enumeration's current item.
	/// </summary>
	internal static class ReferenceCollectionXmlFileInvokerHolder
	{
		extension(ReferenceCollectionXmlFileInvoker)
		{
			internal static T UpdateDirectory<T>(IEnumerator<T> enumerator)
			{
				return enumerator.Current;
			}
		}
	}
}
