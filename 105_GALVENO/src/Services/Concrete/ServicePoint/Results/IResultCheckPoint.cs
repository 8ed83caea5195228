namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The result in one check point of a section component.
	/// </summary>
	public interface IResultCheckPoint
	{
	}
}
