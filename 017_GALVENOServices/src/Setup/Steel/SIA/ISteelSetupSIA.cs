using GALVENO.Services.NonConformity;

namespace GALVENO.Services.Setup.Steel.SIA
{
	/// <summary>
	/// The SIA 263 steel setup, as the steel check reads it.
	/// </summary>
	public interface ISteelSetupSIA
	{
		bool SuppressDeflectionCheck { get; set; }

		INonConformitySetup NonConformity { set; }
	}
}
