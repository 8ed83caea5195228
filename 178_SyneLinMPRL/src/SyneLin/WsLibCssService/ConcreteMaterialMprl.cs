namespace SyneLin.WsLibCssService
{
	/// <summary>
	/// A library item's general material (of the general concrete or steel section): the parameter kind
	/// GeneralConcreteMaterial holds its MPRL identification.
	/// </summary>
	public class ConcreteMaterialMprl
	{
		public MaterialMprlData GeneralConcreteMaterial { get; set; }
	}
}
