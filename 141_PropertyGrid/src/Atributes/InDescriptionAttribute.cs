using System;

namespace PropertyGrid.Atributes
{
	/// <summary>
	/// Binds the grid item of the field it marks to a property of the grid's description, by its path.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
	public class InDescriptionAttribute : Attribute
	{
		public InDescriptionAttribute(string inModel)
		{
			this.InModel = inModel;
		}

		/// <summary>The path of the bound property in the description.</summary>
		public string InModel { get; }
	}
}
