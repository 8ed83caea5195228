using CI.DataModel;

namespace GALVENO.Prestress.TendonDesignerProject
{
	/// <summary>A check position of a check design beam, made for one slice position.</summary>
	public class CheckDesignBeamPosition : ElementBase, ICheckDesignBeamPosition
	{
		public ISlicePosition Position { get; set; }
	}
}
