using System;

namespace PropertyGrid.Atributes
{
	/// <summary>
	/// Shows the grid item of the field it marks by the state of another item of the description (a check box), or fixes its visibility.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class VisibleWhenAttribute : Attribute
	{
		public VisibleWhenAttribute(string targetElement, bool invert = false)
		{
			this.TargetElement = targetElement;
			this.Invert = invert;
		}

		/// <summary>Fixes the item's visibility, whatever the target's state.</summary>
		public VisibleWhenAttribute(bool visible)
		{
			this.Visible = visible;
		}

		/// <summary>The name of the description's field whose item decides.</summary>
		public string TargetElement { get; }

		/// <summary>Shown when the target is off, hidden when it is on.</summary>
		public bool Invert { get; }

		/// <summary>The fixed visibility, or null when the target decides.</summary>
		public bool? Visible { get; }
	}
}
