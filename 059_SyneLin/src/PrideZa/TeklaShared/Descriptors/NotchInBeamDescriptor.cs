namespace PrideZa.TeklaShared.Descriptors
{
	using global::Tekla.Structures.Model;

	/// <summary>
	/// A notch of the connection: the beam that is cut and the part (a beam or a contour plate)
	/// that cuts it.
	/// </summary>
	internal class NotchInBeamDescriptor
	{
		internal Part ModifiedObject { get; set; }

		internal Part CuttingPart { get; set; }
	}
}
