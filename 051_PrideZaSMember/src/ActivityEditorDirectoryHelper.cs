using System.Diagnostics.CodeAnalysis;

namespace PrideZa.SMember
{
	/// <summary>
	/// One sealed class holding a single unassigned static field of its type.
	/// </summary>
	internal sealed class ActivityEditorDirectoryHelper
	{
		protected internal static readonly ActivityEditorDirectoryHelper logLength;
	}
}
