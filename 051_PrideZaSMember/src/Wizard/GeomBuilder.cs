using System;

namespace PrideZa.SMember.Wizard
{
	/// <summary>
	/// Base class of all geometry builders
	/// </summary>
	public abstract class GeomBuilder
	{
		/// <summary>
		/// Creates parameters for geometry builder
		/// </summary>
		/// <returns></returns>
		public abstract WizardParameters GetParameters();

		/// <summary>
		/// Builds a geometry
		/// </summary>
		/// <param name="parameters"></param>
		/// <returns></returns>
		public abstract WizardData BuildGeometry(WizardParameters parameters);

		/// <summary>
		/// Modifies topology of the WizardData
		/// </summary>
		/// <param name="wdata"></param>
		public abstract void UpdateTopology(WizardData wdata);

		/// <summary>
		/// Picture to describe geometry
		/// </summary>
		public Uri Thumbnail { get; set; }

		/// <summary>
		/// Name of geometry
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Description of geometry
		/// </summary>
		public string Description { get; set; }
	}
}
