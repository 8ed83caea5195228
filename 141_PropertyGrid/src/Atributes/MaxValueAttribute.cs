using System;

namespace PropertyGrid.Atributes
{
	/// <summary>
	/// Takes the upper limit of a validated item from a double property of the data model.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
	public class MaxValueAttribute : Attribute
	{
		public MaxValueAttribute(string maxValueInModel)
		{
			this.MaxValueInModel = maxValueInModel;
		}

		/// <summary>The path of the limit's property.</summary>
		public string MaxValueInModel { get; }
	}
}
