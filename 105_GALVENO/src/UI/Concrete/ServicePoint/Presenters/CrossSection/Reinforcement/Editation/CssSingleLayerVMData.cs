/*
 * Gives default editing behaviour for a layer of single bars. Diameter and material edits are
 * written to every bar in ReinfBarLayer. The duct, prestress-type and end-position hooks do
 * nothing, and the count and cover setters return their input unchanged. Position edits go through
 * SetInputBarPosition. It either updates the vertex-based input position or hands off to
 * SetBarPosition, then recomputes the bars and reads the centre back from the first bar.
 * Subclasses override the hooks that apply to tendons and ducts.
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

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation
{
	public abstract class CssSingleLayerVMData : CssReinfLayerVMDataBase
	{
		public CssSingleLayerVMData(bool fromTD, GALVENO.StructModel.Libraries.IMprlItemToProjectControl mprlControler)
			: base(fromTD, mprlControler)
		{
		}

		protected override double UpdateDiameter(double value)
		{
			foreach (var item in ReinfBarLayer.Bars)
				item.Diameter = value;
			return value;
		}

		protected override void UpdatePrestressReinforcementType(FatigueTypeOfPrestressingSteel value) { }

		/// <summary>
		/// Whatever value is requested, the duct diameter is reported as zero here.
		/// </summary>
		protected override double UpdateDiameterDuct(double value)
		{
			return 0;
		}

		protected override void UpdateMaterialDuct(MaterialDuct value) { }

		protected override void SetEndBarPosition(double x, double y) { }

		/// <summary>
		/// Gives the area of a circle from the layer diameter. For example, Diameter 20 gives
		/// π·400/4 ≈ 314.16.
		/// </summary>
		protected override double GetAsLayer()
		{
			return Math.PI * Math.Pow(Diameter, 2) / 4;
		}

		protected override string GetTypeOfPrestressing()
		{
			return String.Empty;
		}

		protected override void SetInputBarPosition(double x, double y)
		{
			SetInputBarPosition(x, y, ReinfBarLayer);
		}
		/// <summary>
		/// Subclasses call this with whichever layer they pass. A null layer makes it return
		/// without changing anything.
		/// </summary>
		protected void SetInputBarPosition(double x, double y, IReinfBarsGroupBase layer)
		{
			if (layer == null)
				return;
			// For vertex-based input the x value is stored as Y and the y value as Z.
			if (layer.TypeInputPosition is BarTypePosSingleFromCssVert)
			{
				(layer.TypeInputPosition as BarTypePosSingleFromCssVert).Y = x;
				(layer.TypeInputPosition as BarTypePosSingleFromCssVert).Z = y;
			}
			else
			{
				// For any other input-position type, the coordinates go to the overridable
				// SetBarPosition instead.
				SetBarPosition(x, y);
			}
			// The bars are recomputed so that CentreX and CentreY come from the resolved bar
			// rather than the raw input. Bars[0] is read, so the layer must hold at least one bar.
			layer.UpdateBarsPositions(ReinfSection, false, null, null);
			CentreX = layer.Bars[0].CentrePoint.X;
			CentreY = layer.Bars[0].CentrePoint.Y;
		}
		protected override void SetEndInputBarPosition(double x, double y) { }

		protected override int SetNumberOfBarsInLayer(int newNumber)
		{
			return newNumber;
		}

		protected override void SetMaterialInLayer(IMatPrestressSteel newMaterial)
		{
			foreach (var item in ReinfBarLayer.Bars)
			{
				item.Material = newMaterial;
			}
		}

		protected override double SetEdgeCoverLayer(double value)
		{
			return value;
		}

		protected override double SetLeftCoverLayer(double value)
		{
			return value;
		}

		protected override double SetRightCoverLayer(double value)
		{
			return value;
		}
	}
}
