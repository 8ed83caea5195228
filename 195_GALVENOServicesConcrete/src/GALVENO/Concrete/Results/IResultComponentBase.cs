using GALVENO.Services.Concrete.SectionModel;

namespace GALVENO.Concrete.Results
{
	/// <summary>
	/// The result in one component of a checked section (a concrete point, a bar, a tendon): where it
	/// lies, its strain and stress and their limits.
	/// </summary>
	public interface IResultComponentBase : GALVENO.Services.Concrete.ServicePoint.Results.IResultCheckPoint
	{
		/// <summary>Gets the kind of component the result belongs to.</summary>
		CssCompModelAttribute CompModelAttribute { get; }

		/// <summary>Gets the component's kind (the name the single-check window's tables read).</summary>
		CssCompModelAttribute Attribute { get; }

		/// <summary>Gets the id of the component the result belongs to (bars are numbered from 20000, tendons from 10000).</summary>
		int Id { get; }

		/// <summary>Gets the checked points of the component (the fibres of a concrete polygon), or null.</summary>
		System.Collections.Generic.IList<GALVENO.Services.Concrete.ServicePoint.Results.IResultCheckPoint> Eps { get; }

		/// <summary>Gets the construction phase (stage) of the section's component the result belongs to; 1 is the first.</summary>
		int Phase { get; }
	}
}
