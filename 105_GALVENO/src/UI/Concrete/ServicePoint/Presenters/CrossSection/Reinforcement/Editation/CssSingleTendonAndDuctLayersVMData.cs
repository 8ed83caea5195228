/*
 * Edits a tendon layer together with its duct layer and keeps the two in step. The second
 * constructor stores the section, loads the duct into TendonDuctLayer first, and then loads the
 * tendon into ReinfBarLayer through the base Initialize. Diameter edits keep the duct at least as
 * wide as the tendon. Position edits go to both layers, and duct-material edits go to the duct
 * layer.
 */
using GALVENO.MainApplicationProject;
using CI.ProjectData;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.StructModel.Libraries.Material;
using PrideZa.WebBrowser;
using System;
using System.Windows;
using System.Linq;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation
{
	public class CssSingleTendonAndDuctLayersVMData : CssSingleTendonLayerVMData
	{
		public CssSingleTendonAndDuctLayersVMData(bool fromTD, GALVENO.StructModel.Libraries.IMprlItemToProjectControl mprlControler)
			: base(fromTD, mprlControler)
		{
		}
		public CssSingleTendonAndDuctLayersVMData(IReinforcedSection reinfSection, IReinfBarsGroupBase dataTendon, IReinfBarsGroupBase dataDuct, int id, bool fromTD, GALVENO.StructModel.Libraries.IMprlItemToProjectControl mprlControler)
			: base(fromTD, mprlControler)
		{
			this.ReinfSection = reinfSection;
			// The duct is initialized before the tendon. InitializeDuct casts the data to
			// ITendonDuctLayer and reads the first duct bar's diameter and the duct material from
			// it.
			InitializeDuct(dataDuct);
			Initialize(dataTendon, id);
		}

		protected override void Initialize(IReinfBarsGroupBase data, int id)
		{
			base.Initialize(data, id);
		}

		protected override void SetBarPosition(double x, double y)
		{
			(TendonDuctLayer as ITendonDuctLayer).SetTendonDuctPosition(x, y);
			// The duct is moved first, then the tendon base class moves ReinfBarLayer.
			base.SetBarPosition(x, y);
		}

		protected override double UpdateDiameter(double value)
		{
			// The duct is widened to fit the tendon. A tendon of 15 with a duct of 12 raises the
			// duct to 15, while a duct of 40 stays 40.
			DiameterDuct = Math.Max(DiameterDuct, value);
			foreach (var item in ReinfBarLayer.Bars)
			{
				item.Diameter = value;
			}
			return value;
		}

		protected override void UpdatePrestressReinforcementType(FatigueTypeOfPrestressingSteel value)
		{ }

		protected override double UpdateDiameterDuct(double value)
		{
			// The duct may not be narrower than the tendon. Requesting 10 when Diameter is 15
			// applies 15 to every duct bar and returns 15.
			value = Math.Max(value, Diameter);
			foreach (var item in TendonDuctLayer.Bars)
			{
				item.Diameter = value;
			}
			return value;
		}

		protected override void UpdateMaterialDuct(MaterialDuct value)
		{
			if (TendonDuctLayer is ITendonDuctLayer)
				(TendonDuctLayer as ITendonDuctLayer).MaterialDuct = value;
		}

		protected override void SetInputBarPosition(double x, double y)
		{
			// The same coordinates are applied to the duct layer and then to the tendon layer. The
			// last CentreX and CentreY therefore come from the tendon.
			SetInputBarPosition(x, y, TendonDuctLayer);
			SetInputBarPosition(x, y, ReinfBarLayer);
			ReinfBarLayer.UpdateBarsPositions(ReinfSection, false, null, null);
		}

		private void InitializeDuct(IReinfBarsGroupBase data)
		{
			TendonDuctLayer = data;
			InitializeTendonDuct((TendonDuctLayer as ITendonDuctLayer).Bars[0].Diameter);
			InitializeTendonDuctMaterial((data as ITendonDuctLayer).MaterialDuct);
		}
	}
}
