namespace GALVENO.Services.Concrete.SectionModel
{
	/// <summary>
	/// One component of a reinforced section model: a concrete region, a bar or a tendon, with its material.
	/// </summary>
	public interface ISectCompModel
	{
		/// <summary>Gets what the component is (concrete, reinforcement, ...).</summary>
		CssCompModelAttribute CompModelAttribute { get; }
	}
}
