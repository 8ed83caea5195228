/*
 * Base for check calculations, storing a check result storage and structural model from
 * construction; protected setters let derived classes replace them.
 */
using GALVENO.StructModel;
using GALVENO.Services.CheckResults;

namespace GALVENO.Services.Common.ServiceOne
{
	public class ServiceOneCheckCalcBase
	{
		protected ICheckResultStorage CheckResults { get; set; }
		protected IStructuralModel StructModel { get; set; }

		public ServiceOneCheckCalcBase(ICheckResultStorage checkResults,IStructuralModel structModel)
		{
			CheckResults = checkResults;
			StructModel = structModel;
		}
	}
}
