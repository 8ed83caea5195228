/*
 * Holds the settings that IProjectService.Create takes for a new project: code and annex choices,
 * the project's name and location, and design options such as fatigue, fire and humidity.
 */
using GALVENO.Services.Setup;
using SyneLin.WsLibCssService;

namespace PrideZa.Store
{
	public interface IProjectSettingsCBT
	{
		GALVENO.CountryCode CountryCode { get; set; }
		AmericanSubcode DesignSubcode { get; set; }

		MaterialType ProjectType { get; set; }
		string Name { get; set; }
		string Description { get; set; }
		/// <summary>
		/// Project directory
		/// </summary>
		string ProjectPath { get; set; }

		NationalAnnexCode NationalAnnex { get; set; }

		bool EnableFatigue { get; set; }
		bool EnableFireResistance { get; set; }

		int DesignWorkingTime { get; set; }

		double RelativeHumidity { get; set; }
	}
}
