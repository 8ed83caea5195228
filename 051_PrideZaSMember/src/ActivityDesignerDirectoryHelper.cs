using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class whose single static field of its type has no value.
	/// </summary>
	internal sealed class ActivityDesignerDirectoryHelper
	{
		internal static readonly ActivityDesignerDirectoryHelper logLength;
	}
}
