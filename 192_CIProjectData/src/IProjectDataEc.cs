namespace CI.ProjectData
{
	/// <summary>
	/// The project data that the Eurocodes add.
	/// </summary>
	public interface IProjectDataEc
	{
		/// <summary>Gets or sets whether fatigue is checked.</summary>
		bool FatigueCheck { get; set; }

		/// <summary>Gets or sets whether the fatigue check follows the national annex.</summary>
		bool FatigueAnnexNN { get; set; }

		/// <summary>Gets or sets the national annex applied.</summary>
		GALVENO.Services.Setup.NationalAnnexCode AnnexCode { get; set; }
	}
}
