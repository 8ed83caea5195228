using System;

namespace PropertyGrid.Atributes
{
	/// <summary>
	/// Binds the grid item of the field it marks to a property of the generated (connection) model, by its path.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
	public class InGeneratedModelAttribute : Attribute
	{
		public InGeneratedModelAttribute(string inConModel)
		{
			this.InConModel = inConModel;
		}

		/// <summary>The path of the bound property in the connection model.</summary>
		public string InConModel { get; }
	}
}
