namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// The presentation attribute that a member's element or a checked section carries.
	/// </summary>
	public class PresentationAttribute : IPresentationAttribute
	{
		public PresentationAttribute()
		{
		}

		/// <summary>A copy of the given attribute.</summary>
		public PresentationAttribute(IPresentationAttribute source)
		{
			this.CssRotation = source.CssRotation;
		}

		public double CssRotation { get; set; }
	}
}
