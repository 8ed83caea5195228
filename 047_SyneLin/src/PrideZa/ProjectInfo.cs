using System;

namespace PrideZa
{
	/// <summary>
	/// The project's description kept beside it (written as XML by ProjectInfoTools): its id,
	/// version, design code and where its model came from.
	/// </summary>
	public class ProjectInfo
	{
		public string Version { get; set; }

		public SyneLin.OpenModel.CountryCode CountryCode { get; set; }

		public DateTime Created { get; set; }

		public DateTime Modified { get; set; }

		public OriginType Origin { get; set; }

		public Guid ProjectId { get; set; }

		public SourceAppType SourceApp { get; set; }

		public string SourceAppName { get; set; }

		public SyneLin.WsLibCssService.AmericanSubcode DesignSubcode { get; set; }

		public SyneLin.OpenModel.Concrete.NationalAnnexCode NationalAnnex { get; set; }

		/// <summary>The project's country code as the suite's design codes name it (by its value, as the two enums share it; the status bar shows it).</summary>
		public GALVENO.CountryCode DesignCode => (GALVENO.CountryCode)(int)CountryCode;

		/// <summary>The design code, under the name that 020's OpenProjectAction reads it by.</summary>
		public GALVENO.CountryCode CountryId => DesignCode;

		/// <summary>The American subcode of the design code (<see cref="DesignSubcode"/>).</summary>
		public SyneLin.WsLibCssService.AmericanSubcode DesignSubCode => DesignSubcode;
	}
}
