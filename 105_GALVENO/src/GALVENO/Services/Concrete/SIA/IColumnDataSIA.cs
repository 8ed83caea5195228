using GALVENO.Services.MemberData.Concrete;

namespace GALVENO.Services.Concrete.SIA
{
	/// <summary>
	/// The column data of one span of a concrete member checked to the SIA code.
	/// </summary>
	public interface IColumnDataSIA : IColumnData
	{
	}
}
