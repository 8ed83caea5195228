/*
 * Exposes a single debonding-tube layer for editing by reusing the tendon-duct layer view-model
 * unchanged. The constructor passes the section, layer data, id and flags straight to the base,
 * which does all initialization and editing.
 */
using GALVENO.MainApplicationProject;
using CI.ProjectData;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.StructModel.Libraries.Material;
using PrideZa.WebBrowser;
using System.Windows;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation
{
	internal class CssSingleDebondingTubeLayerVMData : CssSingleTendonDuctLayerVMData
	{
		public CssSingleDebondingTubeLayerVMData(IReinforcedSection reinfSection, IReinfBarsGroupBase data, int id, bool fromTD, GALVENO.StructModel.Libraries.IMprlItemToProjectControl mprlControler)
			: base(reinfSection, data, id, fromTD, mprlControler)
		{
		}
	}
}
