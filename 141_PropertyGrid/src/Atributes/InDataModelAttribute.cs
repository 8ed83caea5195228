using System;

namespace PropertyGrid.Atributes
{
	/// <summary>
	/// Binds the grid item of the field it marks to a property of the grid's data model, by its path ("A.B", "Items[0].C").
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
	public class InDataModelAttribute : Attribute
	{
		public InDataModelAttribute(string inModel)
		{
			this.InModel = inModel;
		}

		/// <summary>The path of the bound property in the data model.</summary>
		public string InModel { get; }
	}
}
