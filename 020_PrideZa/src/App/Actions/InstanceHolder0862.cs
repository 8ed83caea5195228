using System.IO;

namespace App.Actions
{
	/// <summary>
	/// The file of the name given.
	/// </summary>
	internal static class InstanceHolder0862
	{
		internal static FileInfo Call(string fileName) => new FileInfo(fileName);
	}
}
