using System;
using System.Runtime.Serialization;
using SyneLin.MprlModel.DataContract;

namespace SyneLin.MprlModel.Fasteners.Perst
{
	/// <summary>
	/// A bolt assembly of the MPRL library: an element of a fastener table with the bolt's, its
	/// head's, nut's and washers' dimensions (SI units: m, m²). A storage gives it back from
	/// <see cref="IStorage.GetElement"/> as it was stored. It names the bolt, grade, nut and washer
	/// elements it is made of by their tables' and their own ids, and its country code.
	/// </summary>
	[DataContract]
	public class BoltAssembly : MprlElementData, IBoltAssembly2, IMprlFastener
	{
		[DataMember] public Guid SelectedBoltTableID { get; set; }
		[DataMember] public Guid SelectedBoltID { get; set; }
		[DataMember] public Guid BoltGradeTableID { get; set; }
		[DataMember] public Guid BoltGradeID { get; set; }
		[DataMember] public Guid SelectedNutTableID { get; set; }
		[DataMember] public Guid SelectedNutID { get; set; }
		[DataMember] public Guid SelectedWasherTableID { get; set; }
		[DataMember] public Guid SelectedWasherID { get; set; }
		[DataMember] public string GradeName { get; set; }
		[DataMember] public bool Preloaded { get; set; }
		[DataMember] public GALVENO.CountryCode CountryCode { get; set; }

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
