/*
 * Edits a uniform tendon layer. Initialize loads the tendon settings and the uniform diameter,
 * count and material from the layer data. Each tendon-property edit is written to every ITendonBar
 * in the layer and then to the layer's own uniform value, so both stay the same. Edits that change
 * strand count or material refresh the shown Diameter from the first bar.
 */
using static GALVENO.Extension;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using System.Linq;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation
{
	public class CssUniformTendonLayerVMData : CssUniformLayerVMData
	{
		public CssUniformTendonLayerVMData(bool fromTD, IMprlItemToProjectControl mprlControler)
			: base(fromTD, mprlControler)
		{
		}

		public CssUniformTendonLayerVMData(IReinforcedSection reinfSection, IReinfBarsGroupBase data, int id, bool fromTD, IMprlItemToProjectControl mprlControler)
			: base(fromTD, mprlControler)
		{
			ReinfSection = reinfSection;
			Initialize(data, id);
		}

		/// <summary>
		/// Expects data to implement ITendonLayerUniform.
		/// </summary>
		protected override void Initialize(IReinfBarsGroupBase data, int id)
		{
			base.Initialize(data, id);
			var dataTendonLayer = data as ITendonLayerUniform;
			InitializeTendonBarData(dataTendonLayer.NumStrandsInTendon, dataTendonLayer.PrestressingOrder, dataTendonLayer.TendonsTimeInstallation,
                dataTendonLayer.InclinationXY, dataTendonLayer.InclinationXZ, dataTendonLayer.PrestressReinforcementType);
			InitializeUniformLayer(dataTendonLayer.BarsDiameter, dataTendonLayer.NumberOfBars, dataTendonLayer.BarsMaterial);
		}

		/// <summary>
		/// Total area is the sum of TendonArea over the tendon bars. Other bars add nothing, and an
		/// empty layer gives 0. For example, three tendons of 150 give 450.
		/// </summary>
		protected override double GetAsLayer()
		{
			double result = 0.0;
			foreach (IReinfBarBase bar in ReinfBarLayer.Bars)
			{
				if (bar is ITendonBar)
				{
					result += (bar as ITendonBar).TendonArea;
				}
			}
			return result;
		}

		protected override string GetTypeOfPrestressing()
		{
			// Only a positive duct-layer id counts as post-tensioned. Zero or a negative id gives
			// pre-tensioned.
			if (((ITendonLayerUniform)ReinfBarLayer).IdTendonDuctLayer > 0)
			{
			    return Resources.PostTensioned;
			}
	        return Resources.PreTensioned;
		}

		/// <summary>
		/// Writes to each tendon bar first, then to the layer's uniform value, so later edits see a
		/// consistent layer. The next three methods follow the same order.
		/// </summary>
		protected override void UpdateTimeInstallation(double value)
		{
			foreach (IReinfBarBase bar in ReinfBarLayer.Bars)
			{
				if (bar is ITendonBar)
				{
					(bar as ITendonBar).TimeInstallation = value;
				}
			}
			(ReinfBarLayer as ITendonLayerUniform).TendonsTimeInstallation = value;
		}

		protected override void UpdateInclinationXZ(double value)
		{
			foreach (IReinfBarBase bar in ReinfBarLayer.Bars)
			{
				if (bar is ITendonBar)
				{
					(bar as ITendonBar).BarInclXZ = value;
				}
			}
			(ReinfBarLayer as ITendonLayerUniform).InclinationXZ = value;
		}

		protected override void UpdateInclinationXY(double value)
		{
			foreach (IReinfBarBase bar in ReinfBarLayer.Bars)
			{
				if (bar is ITendonBar)
				{
					(bar as ITendonBar).BarInclXY = value;
				}
			}
			(ReinfBarLayer as ITendonLayerUniform).InclinationXY = value;
		}

		protected override void UpdatePrestressingOrder(int value)
		{
			foreach (IReinfBarBase bar in ReinfBarLayer.Bars)
			{
				if (bar is ITendonBar)
				{
					(bar as ITendonBar).PrestressingOrder = value;
				}
			}
			(ReinfBarLayer as ITendonLayerUniform).PrestressingOrder = value;
		}

		/// <summary>
		/// The strand count changes the tendon's size. After updating each bar, the shown Diameter
		/// is re-read from the first bar.
		/// </summary>
		protected override void UpdateNumStrandsInTendon(int value)
		{
			foreach (IReinfBarBase bar in ReinfBarLayer.Bars)
			{
				if (bar is ITendonBar)
				{
					(bar as ITendonBar).SetNumStrandsInTendon(value);
				}
			}
			var bar2 = ReinfBarLayer.Bars.FirstOrDefault();
			// An empty layer has no bar to read, so Diameter keeps its old value.
			if (bar2 != null)
			{
				Diameter = (bar2 as ITendonBar).GetBarDiameter();
			}
            ((ITendonLayerUniform)ReinfBarLayer).NumStrandsInTendon = value;
		}

		/// <summary>
		/// Sets the material on the whole uniform layer. Diameter is then refreshed from the first
		/// bar, because the bar diameter depends on what the bar reports after the change. An empty
		/// layer leaves Diameter unchanged.
		/// </summary>
		protected override void SetMaterialInLayer(IMatPrestressSteel newMaterial)
		{
			var reinfLayerUni = ReinfBarLayer as IReinfBarsGroupUniform;
			reinfLayerUni.BarsMaterial = newMaterial;
			var bar = reinfLayerUni.Bars.FirstOrDefault();
			if (bar != null)
			{
				Diameter = (bar as ITendonBar).GetBarDiameter();
			}
		}
	}
}
