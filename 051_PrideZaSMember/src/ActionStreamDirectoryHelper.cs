using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// Declares one sealed type with a never-assigned self-typed static field.
	/// </summary>
	internal sealed class ActionStreamDirectoryHelper
	{
		internal static readonly ActionStreamDirectoryHelper logLength;
	}
}
