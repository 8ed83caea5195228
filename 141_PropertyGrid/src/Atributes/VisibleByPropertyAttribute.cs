using System;

namespace PropertyGrid.Atributes
{
	/// <summary>
	/// Shows the grid item of the field it marks by a bool property of the data model (or of the description).
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
	public class VisibleByPropertyAttribute : Attribute
	{
		public VisibleByPropertyAttribute(string propertyInModel, bool invert = false)
		{
			this.PropertyInModel = propertyInModel;
			this.Invert = invert;
		}

		/// <summary>The path of the bool property.</summary>
		public string PropertyInModel { get; }

		/// <summary>Shown when the property is false.</summary>
		public bool Invert { get; }
	}
}
