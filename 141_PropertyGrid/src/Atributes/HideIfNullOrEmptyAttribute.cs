using System;

namespace PropertyGrid.Atributes
{
	/// <summary>
	/// Hides the grid item of the field it marks when a property of the data model is null or an empty list.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
	public class HideIfNullOrEmptyAttribute : Attribute
	{
		public HideIfNullOrEmptyAttribute(string targetElement, bool inverted = false)
		{
			this.TargetElement = targetElement;
			this.Inverted = inverted;
		}

		/// <summary>The path of the property looked at.</summary>
		public string TargetElement { get; }

		/// <summary>Shown when null or empty, hidden otherwise.</summary>
		public bool Inverted { get; }
	}
}
