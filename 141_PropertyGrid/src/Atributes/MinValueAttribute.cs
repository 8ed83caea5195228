using System;

namespace PropertyGrid.Atributes
{
	/// <summary>
	/// Takes the lower limit of a validated item from a double property of the data model.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
	public class MinValueAttribute : Attribute
	{
		public MinValueAttribute(string minValueInModel)
		{
			this.MinValueInModel = minValueInModel;
		}

		/// <summary>The path of the limit's property.</summary>
		public string MinValueInModel { get; }
	}
}
