namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The geometric imperfection of a column in one combination (EN 1992-1-1 5.2), as the
	/// calculation fills it.
	/// </summary>
	public class ResGeomImperfectionEc2 : ResOneCombiBase, IResGeomImperfectionEc2
	{
		public IResGeomImperfectionEc2OneDir ResultY { get; set; }

		public IResGeomImperfectionEc2OneDir ResultZ { get; set; }

		public IResGeomImperfectionEc2OneDir Result1 { get; set; }

		public IResGeomImperfectionEc2OneDir Result2 { get; set; }
	}
}
