using CI.ProjectData;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.Setup;

namespace GALVENO.Concrete.Calculations
{
	/// <summary>
	/// What the section calculations of a project work with: the code's setup, the project's
	/// concrete and general data, and the factory of the sections' calculation models.
	/// </summary>
	public class CalculatorManager
	{
		public CalculatorManager(ICalculationSetup concreteSetup, IProjectDataConcrete projectDataConcrete, IProjectData projectData, IReinforcedSectModelFactory modelFactory)
		{
			this.ConcreteSetup = concreteSetup;
			this.ProjectDataConcrete = projectDataConcrete;
			this.ProjectData = projectData;
			this.ModelFactory = modelFactory;
		}

		public ICalculationSetup ConcreteSetup { get; }

		public IProjectDataConcrete ProjectDataConcrete { get; }

		public IProjectData ProjectData { get; }

		public IReinforcedSectModelFactory ModelFactory { get; }
	}
}
