using System.Collections.Generic;
using System.Linq;
using CI.Common;
using GALVENO.Concrete.Results;

namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The response of a section to the design forces of one combination: the plane of strain
	/// found, the strains and stresses in the concrete's points and in the bars, and the greatest
	/// ratio of a strain to its limit as the check value.
	/// </summary>
	public class ResULSCheckResponseOneCombi : ResOneCombiBase, IResULSCheckResponseOneCombi, IExtremeResultsOnCSS
	{
		public PlaneDeformation PlaneDeformation { get; set; }

		public IList<IResultComponentBase> ComponentResults { get; } = new List<IResultComponentBase>();

		public IResultCheckPoint Epscc => this.ComponentResults.OfType<IResultPolygonComponent>().OrderBy(c => c.Strain).FirstOrDefault();

		public IResultCheckPoint Epsct => this.ComponentResults.OfType<IResultPolygonComponent>().OrderByDescending(c => c.Strain).FirstOrDefault();

		public IResultCheckPoint Epstt => this.ComponentResults.OfType<IResultTendonComponent>().OrderByDescending(c => c.Strain).FirstOrDefault();

		public IResultCheckPoint Epsr => this.ComponentResults.OfType<IResultReinforcementComponent>().Where(c => !(c is IResultTendonComponent)).OrderByDescending(c => c.LimStrain == 0 ? 0 : System.Math.Abs(c.Strain / c.LimStrain)).FirstOrDefault();

		public IResultPolygonComponent ResultComponentWithEpscc => this.ComponentResults.OfType<IResultPolygonComponent>().OrderBy(c => c.GetMinStrain()?.Strain ?? c.Strain).FirstOrDefault();

		public IResultReinforcementComponent ResultComponentWithEpsr => this.Epsr as IResultReinforcementComponent;

		public IResultTendonComponent ResultComponentWithEpstt => this.Epstt as IResultTendonComponent;

		public bool DoesTheCrossSectionContainMoreThanOneConcreteComponent => this.ComponentResults.OfType<IResultPolygonComponent>().Select(c => c.Index).Distinct().Count() > 1;

		/// <summary>Gets the results in the section's points under the combination: the response holds them itself.</summary>
		public IList<int> ListOfPhases => this.ComponentResults.Select(c => c.Phase).Distinct().OrderBy(p => p).ToList();

		public IExtremeResultsOnCSS GetResultAccordingToPhase(int phase)
		{
			var result = new ExtremeResultsOnCSS { PlaneDeformation = this.PlaneDeformation };
			foreach (var component in this.ComponentResults.Where(c => c.Phase == phase))
			{
				result.ComponentResults.Add(component);
			}

			return result;
		}

		public IEnumerable<T> SelectComponent<T>() where T : IResultComponentBase => this.ComponentResults.OfType<T>();

		public IExtremeResultsOnCSS Extremes => this;
	}
}
