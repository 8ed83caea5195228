using System.Collections.Generic;

namespace GALVENO.Services.Common.ServiceOne
{
	/// <summary>
	/// The data a member check is run on: the sections of the member, in order along it.
	/// </summary>
	public interface IServiceOneCalcData<SectionDataType>
	{
		LinkedList<ISectionOnBucklingSystem1D<SectionDataType>> Sections { get; set; }
	}
}
