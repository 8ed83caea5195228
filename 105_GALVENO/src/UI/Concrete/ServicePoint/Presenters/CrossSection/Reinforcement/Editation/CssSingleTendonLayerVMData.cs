/*
 * Edits a single prestressing tendon layer. Initialize loads diameter, material and centre from
 * the first bar, the tendon values from that bar as ITendonBar, and the input point from the
 * position type. Each tendon property edit is written to every bar in the layer that is an
 * ITendonBar. Material and strand-count edits also read Diameter back from the bar's
 * GetBarDiameter. The area comes from TendonArea, and the prestressing label depends on
 * IdTendonDuctLayer.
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
using System.Linq;
using CI.DataModel.ParametersClasses;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation
{
	public class CssSingleTendonLayerVMData : CssSingleLayerVMData
	{
		public CssSingleTendonLayerVMData(bool fromTD, GALVENO.StructModel.Libraries.IMprlItemToProjectControl mprlControler)
			: base(fromTD, mprlControler)
		{
		}
		public CssSingleTendonLayerVMData(IReinforcedSection reinfSection, IReinfBarsGroupBase data, int id, bool fromTD, GALVENO.StructModel.Libraries.IMprlItemToProjectControl mprlControler)
			: base(fromTD, mprlControler)
		{
			this.ReinfSection = reinfSection;
			Initialize(data, id);
		}

		protected override void Initialize(IReinfBarsGroupBase data, int id)
		{
			ReinfBarLayer = data;
			Id = id;
			// The data must be an ITendonLayerSingle with at least one bar, and its first bar
			// stands for the whole layer.
			IReinfBarBase bar = (data as ITendonLayerSingle).Bars[0];
			// The diameter comes from GetBarDiameter, not from a stored diameter.
			InitializeData(bar.GetBarDiameter(), bar.Material, bar.CentrePoint.X, bar.CentrePoint.Y, 0, 0);
			ITendonBar tendonBar = bar as ITendonBar;
			InitializeTendonBarData(
				tendonBar.NumStrandsInTendon,
				tendonBar.PrestressingOrder,
				tendonBar.TimeInstallation,
				tendonBar.BarInclXY,
				tendonBar.BarInclXZ,
				tendonBar.PrestressReinforcementType);
			// Only vertex-based and free YZ input positions set the input point. Any other type
			// leaves it uninitialized.
			if (ReinfBarLayer.TypeInputPosition is BarTypePosSingleFromCssVert)
			{
				var data2 = ReinfBarLayer.TypeInputPosition as BarTypePosSingleFromCssVert;
				InitializeInputPoint(data2.Y, data2.Z);
				InitializeInputPointType(data2.IdComponent, data2.IdOpening, data2.IndexVertex);
			}
			else if (ReinfBarLayer.TypeInputPosition is BarTypePosSingleYZ)
			{
				InitializeInputPoint(bar.CentrePoint.X, bar.CentrePoint.Y);
				InitializeInputPointType(-1, -1, -1);
			}
		}

		/// <summary>
		/// The area is taken from the first ITendonBar in the layer only. A layer without one gives
		/// 0.
		/// </summary>
		protected override double GetAsLayer()
		{
			var bar = ReinfBarLayer.Bars.FirstOrDefault(b => b is ITendonBar);
			if (bar != null)
			{
				var tendonBar = bar as ITendonBar;
				if (tendonBar == null) return 0;
				return tendonBar.TendonArea;
			}
			return 0;
		}

		protected override string GetTypeOfPrestressing()
		{
			// A layer whose IdTendonDuctLayer is above 0 shows the post-tensioned text. A value of
			// 0 or below shows pre-tensioned.
			return (ReinfBarLayer as ITendonLayerSingle).IdTendonDuctLayer > 0 ? Properties.Resources.PostTensioned : Properties.Resources.PreTensioned;
		}

		/// <summary>
		/// Each bar receives the new material, and Diameter is read back from each bar in turn.
		/// After the loop it holds the last bar's value, and every bar must be an ITendonBar for
		/// the cast to succeed.
		/// </summary>
		protected override void SetMaterialInLayer(IMatPrestressSteel newMaterial)
		{
			foreach (var item in ReinfBarLayer.Bars)
			{
				item.Material = newMaterial;
				Diameter = (item as ITendonBar).GetBarDiameter();
			}
		}

		/// <summary>
		/// Positions are set through the layer's SetTendonPosition rather than by moving the bars
		/// one by one.
		/// </summary>
		protected override void SetBarPosition(double x, double y)
		{
			(ReinfBarLayer as ITendonLayerSingle).SetTendonPosition(x, y);
		}

		/// <summary>
		/// Bars that are not ITendonBar are skipped, here and in the other tendon property updates
		/// below.
		/// </summary>
		protected override void UpdateTimeInstallation(double value)
		{
			foreach (var item in ReinfBarLayer.Bars)
			{
				if (item is ITendonBar)
					(item as ITendonBar).TimeInstallation = value;
			}
		}

		protected override void UpdateInclinationXZ(double value)
		{
			foreach (var item in ReinfBarLayer.Bars)
			{
				if (item is ITendonBar)
					(item as ITendonBar).BarInclXZ = value;
			}
		}

		protected override void UpdateInclinationXY(double value)
		{
			foreach (var item in ReinfBarLayer.Bars)
			{
				if (item is ITendonBar)
					(item as ITendonBar).BarInclXY = value;
			}
		}

		protected override void UpdatePrestressingOrder(int value)
		{
			foreach (var item in ReinfBarLayer.Bars)
			{
				if (item is ITendonBar)
					(item as ITendonBar).PrestressingOrder = value;
			}
		}

		protected override void UpdateNumStrandsInTendon(int value)
		{
			foreach (var item in ReinfBarLayer.Bars)
			{
				if (item is ITendonBar)
				{
					(item as ITendonBar).NumStrandsInTendon = value;
					// Diameter is read back after the count is set, so it matches the value the
					// bar now reports.
					Diameter=(item as ITendonBar).GetBarDiameter();
				}
			}
		}
	}
}
