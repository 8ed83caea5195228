using GALVENO.Analysis;

namespace GALVENO.Services.Concrete.ServicePoint
{
	/// <summary>
	/// Makes the attribute of a section's extreme and keeps in it each limit state's combination data.
	/// </summary>
	public static class SectionExtremeAttributeBuilder
	{
		/// <summary>A new attribute with no combination data.</summary>
		public static ISectionExtremeAttribute GetSectionExtremeAttribute()
		{
			return new SectionExtremeAttribute();
		}

		/// <summary>Keeps the combination's data (its crack direction) for the limit state; one with no data is not kept.</summary>
		public static void SetCrackAngle3D(ISectionExtremeAttribute attribute, CombinationType combinationType, ISectionExtremeAttributeCombi attributeCombi)
		{
			if (attributeCombi != null)
			{
				attribute.CombinationAttr[combinationType] = attributeCombi;
			}
		}
	}
}
