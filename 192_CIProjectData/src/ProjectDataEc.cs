using System;

namespace CI.ProjectData
{
	/// <summary>
	/// The project data that the Eurocodes add, held as the code-dependent data of a project.
	/// </summary>
	[Serializable]
	public class ProjectDataEc : IProjectDataEc
	{
		/// <inheritdoc/>
		public bool FatigueCheck { get; set; }

		/// <inheritdoc/>
		public bool FatigueAnnexNN { get; set; }

		/// <inheritdoc/>
		public GALVENO.Services.Setup.NationalAnnexCode AnnexCode { get; set; } = GALVENO.Services.Setup.NationalAnnexCode.EN;
	}
}
