/*
 * Edits a duct layer on its own as a uniform layer: duct diameter, bar count and duct material,
 * with no bar material. Tendon-only settings such as installation time, inclinations, prestressing
 * order and strand count are overridden with empty methods, so edits to them do nothing here.
 */
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel.Libraries;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation
{
	public class CssUniformTendonDuctLayerVMData : CssUniformLayerVMData
	{
		public CssUniformTendonDuctLayerVMData(bool fromTD, IMprlItemToProjectControl mprlControler)
			: base(fromTD, mprlControler)
		{
		}

		public CssUniformTendonDuctLayerVMData(IReinforcedSection reinfSection, IReinfBarsGroupBase data, int id, bool fromTD, IMprlItemToProjectControl mprlControler)
			: base(fromTD, mprlControler)
		{
			ReinfSection = reinfSection;
			Initialize(data, id);
		}

		/// <summary>
		/// Expects data to be a TendonDuctLayerUniform.
		/// </summary>
		protected override void Initialize(IReinfBarsGroupBase data, int id)
		{
			base.Initialize(data, id);
            var dataTD = (data as TendonDuctLayerUniform);
            // A duct has no bar material, so null is passed in its place.
            InitializeUniformLayer(dataTD.BarsDiameter, dataTD.NumberOfBars, null);
            InitializeTendonDuctMaterial((data as TendonDuctLayerUniform).MaterialDuct);
		}

		/// <summary>
		/// The duct is ReinfBarLayer itself here, unlike the combined tendon-and-duct class, which
		/// targets TendonDuctLayer.
		/// </summary>
		protected override void UpdateMaterialDuct(MaterialDuct value)
		{
			if (ReinfBarLayer is ITendonDuctLayer)
			{
				(ReinfBarLayer as ITendonDuctLayer).MaterialDuct = value;
			}
			else if (ReinfBarLayer is ITendonDuctLayerUniform)
			{
				(ReinfBarLayer as ITendonDuctLayerUniform).MaterialDuct = value;
			}
		}

		/// <summary>
		/// Empty on purpose for a duct layer: this and the following overrides ignore tendon-only
		/// edits.
		/// </summary>
		protected override void UpdateTimeInstallation(double value)
		{
		}

		protected override void UpdateInclinationXZ(double value)
		{
		}

		protected override void UpdateInclinationXY(double value)
		{
		}

		protected override void UpdatePrestressingOrder(int value)
		{
		}

		protected override void UpdateNumStrandsInTendon(int value)
		{
		}
	}
}
