using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class CommandInvoker
	{
		protected internal static readonly CommandInvoker uriHandle;
	}
}
