namespace GALVENO.Services.MemberData.Concrete.GFRP
{
	/// <summary>
	/// The data of a reinforced section made for the GFRP code (the operations' CheckCodeData tells the code by it).
	/// </summary>
	public interface IReinfSectionDataGFRP : IReinfSectionData
	{
	}
}
