using System.Collections.Generic;
using System.Linq;
using CI.Common;
using GALVENO.Concrete.Results;

namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The strains and stresses in the points of a section under one plane of strain: the concrete
	/// polygons with their fibres (<see cref="IResultComponentBase.Eps"/>) and the bars, and the
	/// extreme ones among them.
	/// </summary>
	public class ExtremeResultsOnCSS : IExtremeResultsOnCSS
	{
		public PlaneDeformation PlaneDeformation { get; set; }

		public IList<IResultComponentBase> ComponentResults { get; } = new List<IResultComponentBase>();

		public IResultCheckPoint Epscc => this.ConcreteFibres.OrderBy(p => p.Strain).FirstOrDefault();

		public IResultCheckPoint Epsct => this.ConcreteFibres.OrderByDescending(p => p.Strain).FirstOrDefault();

		public IResultCheckPoint Epstt => this.ComponentResults.OfType<IResultTendonComponent>().OrderByDescending(c => c.Strain).FirstOrDefault();

		public IResultCheckPoint Epsr => this.ComponentResults.OfType<IResultReinforcementComponent>().Where(c => !(c is IResultTendonComponent)).OrderByDescending(c => c.LimStrain == 0 ? System.Math.Abs(c.Strain) : System.Math.Abs(c.Strain / c.LimStrain)).FirstOrDefault();

		public IResultPolygonComponent ResultComponentWithEpscc => this.ComponentResults.OfType<IResultPolygonComponent>().OrderBy(c => c.GetMinStrain()?.Strain ?? c.Strain).FirstOrDefault();

		public IResultReinforcementComponent ResultComponentWithEpsr => this.Epsr as IResultReinforcementComponent;

		public IResultTendonComponent ResultComponentWithEpstt => this.Epstt as IResultTendonComponent;

		public bool DoesTheCrossSectionContainMoreThanOneConcreteComponent => this.ComponentResults.OfType<IResultPolygonComponent>().Select(c => c.Index).Distinct().Count() > 1;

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

		private IEnumerable<IResultCheckPoint> ConcreteFibres => this.ComponentResults.OfType<IResultPolygonComponent>().SelectMany(c => c.Eps ?? Enumerable.Empty<IResultCheckPoint>());
	}
}
