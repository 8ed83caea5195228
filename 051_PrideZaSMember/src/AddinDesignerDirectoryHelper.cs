using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Sealed class with a single static field of its type, left null.
	/// </summary>
	internal sealed class AddinDesignerDirectoryHelper
	{
		protected internal static readonly AddinDesignerDirectoryHelper logLength;
	}
}
