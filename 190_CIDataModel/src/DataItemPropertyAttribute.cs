using System;

namespace CI.DataModel
{
	/// <summary>
	/// The resource names of a property's title and description, as the property lists show them.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class DataItemPropertyAttribute : Attribute
	{
		/// <summary>Gets or sets the resource name of the title.</summary>
		public string Name { get; set; }

		/// <summary>Gets or sets the resource name of the description.</summary>
		public string Description { get; set; }
	}
}
