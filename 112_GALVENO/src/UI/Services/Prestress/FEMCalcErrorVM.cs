/*
 * Turns a list of FEM calculation errors into display rows, keeping one FEMCalcErrorData per
 * distinct description in first-seen order.
 */
using System.Collections.Generic;
using System.Linq;
using GALVENO.Services.Common;

namespace GALVENO.UI.Services.Prestress
{
	public class FEMCalcErrorVM
	{
		public FEMCalcErrorVM(IList<IFemCalculationError> errorList)
		{
			ErrorList = new List<FEMCalcErrorData>();
			foreach (IFemCalculationError err in errorList)
			{
				// Null errors and empty descriptions are skipped, and the Any check drops later
				// repeats of a description.
				if (err != null && !string.IsNullOrEmpty(err.Description) && !ErrorList.Any((FEMCalcErrorData ee) => ee.Description == err.Description))
				{
					ErrorList.Add(new FEMCalcErrorData(err.Description));
				}
			}
		}

		public IList<FEMCalcErrorData> ErrorList { get; set; }
	}
}
