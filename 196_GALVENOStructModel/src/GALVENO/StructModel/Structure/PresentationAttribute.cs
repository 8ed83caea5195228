using System;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// How a member's section is drawn (<see cref="IPresentationAttribute"/>).
	/// </summary>
	[Serializable]
	public class PresentationAttribute : IPresentationAttribute
	{
		public PresentationAttribute()
		{
		}

		/// <summary>A copy of another section's attribute.</summary>
		public PresentationAttribute(IPresentationAttribute source)
		{
			this.CssRotation = source.CssRotation;
		}

		/// <inheritdoc/>
		public double CssRotation { get; set; }
	}
}
