using System.Runtime.Serialization;
using SyneLin.MprlModel.DataContract;

namespace SyneLin.MprlModel.Fasteners.Perst
{
	/// <summary>
	/// A bolt assembly of the MPRL library: an element of a fastener table with the bolt's, its
	/// head's, nut's and washers' dimensions (SI units: m, m²). A storage gives it back from
	/// <see cref="IStorage.GetElement"/> as it was stored.
	/// </summary>
	[DataContract]
	public class BoltAssembly : MprlElementData
	{
		[DataMember] public double Diameter { get; set; }
		[DataMember] public double HeadDiameter { get; set; }
		[DataMember] public double DiagonalHeadDiameter { get; set; }
		[DataMember] public double HeadHeight { get; set; }
		[DataMember] public double BoltHeadHeight { get; set; }
		[DataMember] public double BoreHole { get; set; }
		[DataMember] public double GrossCssArea { get; set; }
		[DataMember] public double TensileStressArea { get; set; }
		[DataMember] public double CoreArea { get; set; }
		[DataMember] public double NominalStrength { get; set; }
		[DataMember] public double NutThickness { get; set; }
		[DataMember] public double NutHeight { get; set; }
		[DataMember] public double NutInscribedDiameter { get; set; }
		[DataMember] public double NutOutsideDiameter { get; set; }
		[DataMember] public double NutArea { get; set; }
		[DataMember] public double WasherThickness { get; set; }
		[DataMember] public bool WasherAtHeat { get; set; }
		[DataMember] public bool WasherAtNut { get; set; }
		[DataMember] public bool HasNutWasher { get; set; }
		[DataMember] public bool HasBoltHeadWasher { get; set; }
		[DataMember] public double ShearPlaneDistance { get; set; }
		[DataMember] public double ShearPlaneWidth { get; set; }
	}
}
