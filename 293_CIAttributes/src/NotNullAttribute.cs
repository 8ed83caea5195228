using System;

namespace CI.Attributes
{
	/// <summary>
	/// Marks a parameter, field or result that is never null (a note for the reader and for code
	/// analysis; nothing checks it at run time).
	/// </summary>
	[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.ReturnValue)]
	public sealed class NotNullAttribute : Attribute
	{
	}
}
