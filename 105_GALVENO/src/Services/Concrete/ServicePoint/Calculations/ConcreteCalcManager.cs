using System.Collections.Generic;
using System.Linq;
using CI.ProjectData;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Concrete.SingleCheckProject.Results;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.Setup;

namespace GALVENO.Services.Concrete.ServicePoint.Calculations
{
	/// <summary>
	/// The calculations of the chosen sections of a single-check project by one design code: what
	/// they work with (the code's setup, the sections' models, the project's data and results) and
	/// the design of a section's reinforcement, which the section meets when each extreme of the
	/// chosen sections is carried by it.
	/// </summary>
	public abstract class ConcreteCalcManager
	{
		protected ConcreteCalcManager(ICalculationSetup concreteSetup, IReinforcedSectModelFactory modelFactory, IMatDiagramConcreteParam concreteParam)
		{
			this.ConcreteSetup = concreteSetup;
			this.ModelFactory = modelFactory;
			this.ConcreteParam = concreteParam;
		}

		protected ConcreteCalcManager(ICalculationSetup concreteSetup, IReinforcedSectModelFactory modelFactory, IMatDiagramConcreteParam concreteParam, ISectionSelection sectionSelection, SingleCheckProjectResults projectResults, IProjectData projectData, IProjectDataConcrete projectDataConcrete, ReinforcedSectModelCache modelCache, bool designAvailable, bool checksInGrcsAvailable, bool necessaryRebuildProject, bool rebuildRibbonButtonEnabled)
			: this(concreteSetup, modelFactory, concreteParam)
		{
			this.SectionSelection = sectionSelection;
			this.ProjectResults = projectResults;
			this.ProjectData = projectData;
			this.ProjectDataConcrete = projectDataConcrete;
			this.ModelCache = modelCache;
			this.DesignAvailable = designAvailable;
			this.ChecksInGrcsAvailable = checksInGrcsAvailable;
			this.NecessaryRebuildProject = necessaryRebuildProject;
			this.RebuildRibbonButtonEnabled = rebuildRibbonButtonEnabled;
		}

		public ICalculationSetup ConcreteSetup { get; }

		public IReinforcedSectModelFactory ModelFactory { get; }

		public IMatDiagramConcreteParam ConcreteParam { get; }

		/// <summary>Gets the sections the calculations are made for.</summary>
		public ISectionSelection SectionSelection { get; }

		public SingleCheckProjectResults ProjectResults { get; }

		public IProjectData ProjectData { get; }

		public IProjectDataConcrete ProjectDataConcrete { get; }

		public ReinforcedSectModelCache ModelCache { get; }

		/// <summary>Gets whether the reinforcement of the chosen sections may be designed.</summary>
		public bool DesignAvailable { get; }

		/// <summary>Gets whether the section editor may run the checks.</summary>
		public bool ChecksInGrcsAvailable { get; }

		/// <summary>Gets whether the project must be built again before it is calculated.</summary>
		public bool NecessaryRebuildProject { get; }

		public bool RebuildRibbonButtonEnabled { get; }

		/// <summary>
		/// Whether the reinforcement that the creator has laid in the section suffices: true where
		/// design is available and the section carries each extreme of the chosen sections.
		/// </summary>
		public bool DesignReinforcement(IReinforcedSection reinfSection, ReinfCreatorSectBase creator)
		{
			if (!this.DesignAvailable || reinfSection == null || this.SectionSelection == null)
			{
				return false;
			}

			List<ISectionExtremeBase> extremes = this.Extremes().ToList();
			return extremes.Count > 0 && extremes.All(e => this.SectionCarries(reinfSection, e));
		}

		/// <summary>Whether the section carries the extreme's loads by the code.</summary>
		protected abstract bool SectionCarries(IReinforcedSection reinfSection, ISectionExtremeBase extreme);

		private IEnumerable<ISectionExtremeBase> Extremes()
		{
			foreach (ISingleCheckSection section in this.SectionSelection.SelectedSections)
			{
				if (section is ISectionExtremeBase extreme)
				{
					yield return extreme;
				}
				else if (section is ISectionBase sectionBase)
				{
					foreach (ISectionExtremeBase sectionExtreme in sectionBase.Extremes)
					{
						yield return sectionExtreme;
					}
				}
			}
		}
	}
}
