namespace SyneLin.WsLibCssService
{
	/// <summary>
	/// A library item's steel material taken from the MPRL: the parameter kind MprlSteelMaterial holds its
	/// MPRL identification (SyneLin.WsLibCssClient.LibCssItemVM reads the material's kind from it).
	/// </summary>
	public class SteelMaterialMprl
	{
		public MaterialMprlData MprlSteelMaterial { get; set; }
	}
}
