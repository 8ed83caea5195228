using System.Collections.Generic;

namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// The centre line of a cross-section: the centre lines of its parts and the links that join
	/// them (163's CssCenterLinePresenter draws both; 042's connection topology takes one per beam).
	/// </summary>
	public interface ICssCenterLine
	{
		/// <summary>The centre lines of the section's parts.</summary>
		IList<ICssCenterLineSegment> Segments { get; }

		/// <summary>The links between two parts' centre lines.</summary>
		IList<ICssCenterLineLink> Links { get; }
	}
}
