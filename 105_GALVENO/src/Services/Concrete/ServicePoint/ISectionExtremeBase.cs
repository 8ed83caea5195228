namespace GALVENO.Services.Concrete.ServicePoint
{
	/// <summary>
	/// An extreme of a section: one set of loads the section is checked for. It answers for the
	/// section's member and reinforced section.
	/// </summary>
	public interface ISectionExtremeBase : ISingleCheckSection
	{
		/// <summary>Gets the section the extreme belongs to.</summary>
		ISingleCheckSection Section { get; }

		/// <summary>Gets or sets the time of the check on the section's time axis (a staged section's extremes set it).</summary>
		new double Time { get; set; }

		/// <summary>Brings the extreme's data up to date after its loads changed.</summary>
		void Calculate();

		/// <summary>Sets an attribute, in place of one of the same type.</summary>
		void SetAttribute(object attribute);

		/// <summary>Gets the attribute of the type, or null where the extreme has none.</summary>
		T GetAttribute<T>()
			where T : class;
	}
}
