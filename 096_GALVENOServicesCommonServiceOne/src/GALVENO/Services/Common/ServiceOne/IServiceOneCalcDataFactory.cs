namespace GALVENO.Services.Common.ServiceOne
{
	/// <summary>
	/// Makes the calc data of a member for the section data type of a check controller.
	/// </summary>
	public interface IServiceOneCalcDataFactory<SectionDataType>
	{
	}
}
