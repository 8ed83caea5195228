namespace SyneLin.OpenModel
{
	/// <summary>
	/// The project data that the Eurocodes add, given as a project's <see cref="ProjectData.DesignMethod"/>.
	/// </summary>
	public class ProjectDataEc : OpenObject
	{
		/// <summary>
		/// Which of EN 1990's expressions combine the actions at the ultimate limit state.
		/// </summary>
		public ActionSettingEc ActionSettingEc { get; set; }

		public bool AutomaticEnvelopeSetting { get; set; }

		public Concrete.NationalAnnexCode NationalAnnexCode { get; set; }
	}
}
