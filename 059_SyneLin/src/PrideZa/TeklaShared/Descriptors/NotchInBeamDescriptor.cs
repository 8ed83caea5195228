using Tekla.Structures.Model;

namespace PrideZa.TeklaShared.Descriptors
{
	/// <summary>
	/// A notch of a joint: the beam that is notched and the part whose shape cuts it.
	/// </summary>
	internal class NotchInBeamDescriptor
	{
		internal Part ModifiedObject { get; set; }

		internal Part CuttingPart { get; set; }
	}
}
