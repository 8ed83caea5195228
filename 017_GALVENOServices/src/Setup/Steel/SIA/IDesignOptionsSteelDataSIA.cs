namespace GALVENO.Services.Setup.Steel.SIA
{
	/// <summary>
	/// A design group's steel design options under SIA 263, as the steel check reads them.
	/// </summary>
	public interface IDesignOptionsSteelDataSIA : GALVENO.SWCCCheckData.IDesignOptionSteelData
	{
		bool SupressDeflectionCheck { get; set; }
	}
}
