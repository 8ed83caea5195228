/*
 * Adds nothing to its base: the constructor hands the section, layer data, id, flag and controller
 * straight to the tendon-duct layer view-model data.
 */
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel.Libraries;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation
{
	public class CssUniformDebondingTubeLayerVMData : CssUniformTendonDuctLayerVMData
	{
		public CssUniformDebondingTubeLayerVMData(IReinforcedSection reinfSection, IReinfBarsGroupBase data, int id, bool fromTD, IMprlItemToProjectControl mprlControler)
			: base(reinfSection, data, id, fromTD, mprlControler)
		{
		}
	}
}
