using System.Security.Cryptography;

namespace PlugIn.ConcreteService
{
	internal sealed class ProjectSerializer
	{
		internal static readonly ProjectSerializer uriHandle;
	}
}
