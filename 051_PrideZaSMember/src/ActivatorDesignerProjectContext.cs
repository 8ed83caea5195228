using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// One sealed type whose single member is a null self-typed static field.
	/// </summary>
	internal sealed class ActivatorDesignerProjectContext
	{
		protected internal static readonly ActivatorDesignerProjectContext logLength;
	}
}
