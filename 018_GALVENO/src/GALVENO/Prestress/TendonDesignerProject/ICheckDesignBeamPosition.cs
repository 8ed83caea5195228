using CI.DataModel;

namespace GALVENO.Prestress.TendonDesignerProject
{
	/// <summary>A check position of a check design beam, made for one slice position.</summary>
	public interface ICheckDesignBeamPosition : IModelItem
	{
		/// <summary>Gets the slice position that the check is made at.</summary>
		ISlicePosition Position { get; }
	}
}
