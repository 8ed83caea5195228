/*
 * Edits a layer that is a single tendon duct on its own, with ReinfBarLayer holding the duct.
 * Initialize reads diameter, material and centre from the first bar, then the duct material, then
 * the input point from either a section-vertex position or the bar centre. Position edits go
 * through SetTendonDuctPosition and duct-material edits go to the layer. Tendon-only properties
 * such as installation time, inclinations, prestressing order and strand count are ignored.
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
	internal class CssSingleTendonDuctLayerVMData : CssSingleLayerVMData
	{
		public CssSingleTendonDuctLayerVMData(IReinforcedSection reinfSection, IReinfBarsGroupBase data, int id, bool fromTD, GALVENO.StructModel.Libraries.IMprlItemToProjectControl mprlControler)
			: base(fromTD, mprlControler)
		{
			this.ReinfSection = reinfSection;
			Initialize(data, id);
		}

		protected override void Initialize(IReinfBarsGroupBase data, int id)
		{
			ReinfBarLayer = data;
			this.Id = id;
			// The data must be an ITendonDuctLayer with at least one bar, and the first bar stands
			// for the whole layer.
			var bar = (data as ITendonDuctLayer).Bars[0];
			InitializeData(bar.Diameter, bar.Material, bar.CentrePoint.X, bar.CentrePoint.Y, 0, 0);
			InitializeTendonDuctMaterial((data as ITendonDuctLayer).MaterialDuct);
			// An input position of any other type leaves the input point uninitialized.
			if (ReinfBarLayer.TypeInputPosition is BarTypePosSingleFromCssVert)
			{
				var data2 = ReinfBarLayer.TypeInputPosition as BarTypePosSingleFromCssVert;
				InitializeInputPoint(data2.Y, data2.Z);
				// Vertex-based input records the component, opening and vertex index it refers to.
				InitializeInputPointType(data2.IdComponent, data2.IdOpening, data2.IndexVertex);
			}
			else if (ReinfBarLayer.TypeInputPosition is BarTypePosSingleYZ)
			{
				InitializeInputPoint(bar.CentrePoint.X, bar.CentrePoint.Y);
				// Free YZ input refers to no component, opening or vertex, so each is passed as
				// -1.
				InitializeInputPointType(-1, -1, -1);
			}
		}

		protected override void SetBarPosition(double x, double y)
		{
			(ReinfBarLayer as ITendonDuctLayer).SetTendonDuctPosition(x, y);
		}

		protected override void UpdateMaterialDuct(MaterialDuct value)
		{
			if (ReinfBarLayer is ITendonDuctLayer)
				(ReinfBarLayer as ITendonDuctLayer).MaterialDuct = value;
		}

		protected override void UpdateTimeInstallation(double value) { }

		protected override void UpdateInclinationXZ(double value) { }

		protected override void UpdateInclinationXY(double value) { }

		protected override void UpdatePrestressingOrder(int value) { }

		protected override void UpdateNumStrandsInTendon(int value) { }
	}
}
