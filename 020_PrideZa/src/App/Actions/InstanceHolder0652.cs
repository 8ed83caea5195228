using System.IO;

namespace App.Actions
{
	/// <summary>
	/// Whether the file exists.
	/// </summary>
	internal static class InstanceHolder0652
	{
		internal static bool Call(FileInfo file) => file.Exists;
	}
}
