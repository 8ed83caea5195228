namespace AxisVMToIOMLib
{
	/// <summary>
	/// What makes the open model's materials of AxisVM's materials (MaterialProvider). Nothing calls
	/// it through this interface, so it names no member.
	/// </summary>
	internal interface IMaterialProvider
	{
	}
}
