namespace GALVENO.Services.MemberData.Concrete
{
	/// <summary>
	/// How one end of a beam's span is supported: it sets the effective span, the drawn support
	/// symbol and the span to depth limits. The two names of the non-continuous and the fully
	/// restrained end are the ones the codes' editors and the drawings use.
	/// </summary>
	public enum TypeOfSupportConditions
	{
		/// <summary>The beam goes on over the support.</summary>
		Continuous,

		/// <summary>The beam ends on the support, free to rotate.</summary>
		NonContinuousSupport,

		/// <summary>The beam ends in a fully restrained support.</summary>
		FullRestrain,

		/// <summary>The beam lies on a bearing.</summary>
		Bearing,

		/// <summary>The end is free: the span is a cantilever.</summary>
		Cantilever,

		/// <summary>The support is given by the user's own values.</summary>
		Custom,

		/// <summary>The support is another member outside the checked one.</summary>
		ExternalSupport,

		NonContinuous = NonContinuousSupport,

		FullyRestrained = FullRestrain,
	}
}
