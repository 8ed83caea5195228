/*
 * Abstract base for check controllers, generic over section data, declaring only settable
 * dependencies from buckling data to calculation status; without a constructor, each stays null
 * until assigned.
 */
using GALVENO.StructModel;
using GALVENO.Results;
using GALVENO.ServiceTypes.CalculationControl;
using GALVENO.Services.CheckResults;
using GALVENO.Services.Setup;

namespace GALVENO.Services.Common.ServiceOne
{
	public abstract class ServiceOneCheckControllerBase<SectionDataType>
	{
		public ISystemLengthProvider BucklingDataBuilder { get; set; }
		public ICheckResultStorage CheckResultStorage { get; set; }
		public IStructuralModel StructuralModel { get; set; }
		public ICalculationSetup Setup { get; set; }
		public IServiceOneCalcDataFactory < SectionDataType> ServiceOneCalcDataFactory { set; get; }
		public ISolverResultManager FemResultManager { get; set; }
		public ICalculationStatus CalculationStatus { get; set; }
	}
}
