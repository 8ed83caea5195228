using System;

namespace PropertyGrid.Atributes
{
	/// <summary>
	/// Shows the grid item of the field it marks when the model's cross-section is symmetric (its angle CssCharact.Alpha within half a degree).
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
	public class VisibleWhenSymmetricAttribute : Attribute
	{
		public VisibleWhenSymmetricAttribute(bool inverted = false)
		{
			this.Inverted = inverted;
		}

		/// <summary>Shown when the section is not symmetric.</summary>
		public bool Inverted { get; }
	}
}
