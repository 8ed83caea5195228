using System;

namespace CI.ProjectData
{
	/// <summary>
	/// The project data that the Eurocodes add, held as the code-dependent data of a project.
	/// </summary>
	[Serializable]
	public class ProjectDataEc : IProjectDataEc, ICloneable
	{
		/// <inheritdoc/>
		public bool FatigueCheck { get; set; }

		/// <inheritdoc/>
		public bool FatigueAnnexNN { get; set; }

		/// <inheritdoc/>
		public GALVENO.Services.Setup.NationalAnnexCode AnnexCode { get; set; } = GALVENO.Services.Setup.NationalAnnexCode.EN;

		/// <summary>
		/// Another name of <see cref="AnnexCode"/>.
		/// </summary>
		public GALVENO.Services.Setup.NationalAnnexCode NationalAnnexCode
		{
			get => this.AnnexCode;
			set => this.AnnexCode = value;
		}

		/// <summary>
		/// Which of EN 1990's expressions combine the actions at the ultimate limit state.
		/// </summary>
		public ActionsSettingEc ActionsSetting { get; set; }

		/// <summary>
		/// Whether the envelope combinations are made automatically.
		/// </summary>
		public bool AutomaticEnvelopeSetting { get; set; }

		/// <summary>Returns a copy of the values.</summary>
		/// <returns>The copy.</returns>
		public object Clone() => this.MemberwiseClone();
	}
}
