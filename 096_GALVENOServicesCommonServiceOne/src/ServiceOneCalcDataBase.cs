using System.Collections.Generic;

using GALVENO.StructModel.Structure;
using GALVENO.Results;

namespace GALVENO.Services.Common.ServiceOne
{
	/// <summary>
	/// basic implementation of IServiceOneCalcData
	/// </summary>
	public class ServiceOneCalcDataBase<SectionDataType> : IServiceOneCalcData<SectionDataType>
	{
		/// <summary>
		/// internal forces at the relevant points with their positioning the Member
		/// </summary>
		public LinkedList<ISectionOnBucklingSystem1D<SectionDataType>> Sections { get; set; }

		/// <summary>
		/// provides the FEM results of the member
		/// </summary>
		public IFemResultProvider1D FemResultsProvider { get; set; }

		/// <summary>
		/// buckling system the sections lie on
		/// </summary>
		public ISystemLength1D BucklingSystem { get; set; }
	}
}
