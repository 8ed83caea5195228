using System;

namespace CI.DataModel
{
	/// <summary>
	/// Marks a property that a copy of an item's properties leaves out (a view model's wrapped
	/// model, which the copy must not share).
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class NotForAutoCopyAttribute : Attribute
	{
	}
}
