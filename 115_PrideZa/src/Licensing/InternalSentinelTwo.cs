using System.Text;

namespace Licensing
{
	/// <summary>
	/// The encoding of a retried request's body.
	/// </summary>
	internal static class InternalSentinelTwo
	{
		// What it stands for is in no file (which encoding is told nowhere): null, on which the body takes the default.
		internal static Encoding Invoke()
		{
			return null;
		}
	}
}
