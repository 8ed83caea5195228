namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The geometric imperfection of a column in one combination (EN 1992-1-1 5.2), in both
	/// directions of the section's axes and, where they differ, of its principal axes.
	/// </summary>
	public interface IResGeomImperfectionEc2 : IResOneCombiBase
	{
		/// <summary>Gets the values of the y direction.</summary>
		IResGeomImperfectionEc2OneDir ResultY { get; }

		/// <summary>Gets the values of the z direction.</summary>
		IResGeomImperfectionEc2OneDir ResultZ { get; }

		/// <summary>Gets the values of the first principal direction (null where the principal axes are the section's).</summary>
		IResGeomImperfectionEc2OneDir Result1 { get; }

		/// <summary>Gets the values of the second principal direction (null where the principal axes are the section's).</summary>
		IResGeomImperfectionEc2OneDir Result2 { get; }
	}
}
